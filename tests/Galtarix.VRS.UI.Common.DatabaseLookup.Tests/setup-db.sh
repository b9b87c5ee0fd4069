#!/bin/bash
# Sets up the database of the lookup tests: PostgreSQL on localhost with a small table, reached
# through unixODBC's PostgreSQL driver as the user DSN GaltarixLookupTest, which the ODBC administrator's
# stand-in puts into Mono's registry, where the program lists DSNs. Run as root; safe to rerun.
set -eo pipefail
need=()
command -v pg_ctlcluster >/dev/null || need+=(postgresql)
command -v odbcinst >/dev/null || need+=(unixodbc)
odbcinst -q -d -n "PostgreSQL Unicode" >/dev/null 2>&1 || need+=(odbc-postgresql)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
read -r ver name port status _ < <(pg_lsclusters -h | head -1) || true
if [ -z "$ver" ]; then
  ver=$(ls /usr/lib/postgresql | sort -n | tail -1); name=main
  pg_createcluster "$ver" "$name" >/dev/null
  read -r ver name port status _ < <(pg_lsclusters -h | head -1)
fi
[ "$status" = online ] || pg_ctlcluster "$ver" "$name" start
psql() { runuser -u postgres -- psql -p "$port" -v ON_ERROR_STOP=1 -qtA "$@"; }
psql -c "SELECT 1 FROM pg_roles WHERE rolname='lookup'" | grep -q 1 || psql -c "CREATE ROLE lookup LOGIN PASSWORD 'lookup'"
psql -c "SELECT 1 FROM pg_database WHERE datname='lookup'" | grep -q 1 || psql -c "CREATE DATABASE lookup OWNER lookup"
PGPASSWORD=lookup runuser -u postgres -- psql -h localhost -p "$port" -U lookup -d lookup -v ON_ERROR_STOP=1 -q <<'SQL'
SET client_min_messages = warning;
DROP TABLE IF EXISTS customers;
CREATE TABLE customers (code varchar(20), name varchar(50), city varchar(50), credit integer);
INSERT INTO customers VALUES ('C100', 'Acme Tools', 'Lyon', 500), ('C200', 'Borel', 'Nantes', 20), ('C2001', 'Borel Fils', 'Nantes', 0);
SQL
printf '[GaltarixLookupTest]\nDriver=PostgreSQL Unicode\nServername=localhost\nPort=%s\nDatabase=lookup\n' "$port" > /tmp/lookup-dsn.ini
odbcinst -i -s -h -f /tmp/lookup-dsn.ini >/dev/null
rm -f /tmp/lookup-dsn.ini
csharp "$(dirname "$0")/../../stubs/odbcad32/odbcad32.cs"
