/*
 * Checks which form the program's Main opens for each command line. It calls the non-public Main
 * by reflection while a Windows Forms timer on the same thread records the type of the first open
 * form and closes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace fms_monitoring.Tests
{
    public class StartTests
    {
        // Runs the program's own start and closes the screen that it opens.
        private static Type Start(params string[] args)
        {
            Type opened = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (Application.OpenForms.Count > 0)
                    {
                        opened = Application.OpenForms[0].GetType();
                        Application.OpenForms[0].Close();
                    }
                };
                timer.Start();
                // Wrapping args in an object array passes the string array to Main as its single
                // parameter instead of spreading it.
                typeof(frmData).Assembly.GetType("fms_monitoring.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            return opened;
        }

        [Fact]
        public void EachCommandOpensItsScreen()
        {
            Assert.Equal(typeof(frmData), Start());
            Assert.Equal(typeof(frmAccount), Start("account"));
        }
    }
}
