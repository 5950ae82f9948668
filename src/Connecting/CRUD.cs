using System.Configuration;
using System.Data;
using Npgsql;

namespace fms_monitoring.Connecting
{
    public static class CRUD
    {
        public static NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["fms_monitoring"].ConnectionString);
        public static NpgsqlCommand cmd;
        public static string sql;

        //THỰC THI CÂU LỆNH SQL, TRẢ VỀ BẢNG KẾT QUẢ
        public static DataTable PerformCRUD(NpgsqlCommand command)
        {
            // Fill opens the connection when it is closed and closes it again afterwards.
            DataTable dt = new DataTable();
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(command))
            {
                da.Fill(dt);
            }
            return dt;
        }
    }
}
