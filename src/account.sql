-- The program's own table of users, read and written by the account screen.
CREATE TABLE IF NOT EXISTS account (
    account varchar(50) PRIMARY KEY,
    password varchar(100),
    permission varchar(50),
    fullname varchar(100),
    position varchar(100)
);
