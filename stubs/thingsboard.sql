-- Stand-in for the ThingsBoard server's database: only the tables and columns that the program reads.
CREATE TABLE IF NOT EXISTS device (
    id uuid PRIMARY KEY,
    name varchar(255) NOT NULL,
    type varchar(255)
);

CREATE TABLE IF NOT EXISTS ts_kv (
    entity_id uuid NOT NULL,
    key varchar(255) NOT NULL,
    ts bigint NOT NULL,
    long_v bigint,
    dbl_v double precision,
    PRIMARY KEY (entity_id, key, ts)
);
