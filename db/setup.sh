#!/bin/bash
# Makes sure a PostgreSQL 15 server runs on 127.0.0.1:$PGPORT (default 5432) and holds the module's database
# $CM_DB (default changemgmt), owned by role $CM_DB_USER with password $CM_DB_PASSWORD (both default changemgmt),
# made from schema.sql, the stand-ins' tables (stubs*.sql) and settings.sql. Run as root on Debian. --fresh drops and recreates the database.
# Prints the Npgsql connection string (the value for CM_CONNECTION).
set -euo pipefail
PORT=${PGPORT:-5432}; DB=${CM_DB:-changemgmt}; ROLE=${CM_DB_USER:-changemgmt}; PASS=${CM_DB_PASSWORD:-changemgmt}
DIR=$(cd "$(dirname "$0")" && pwd)
cd /tmp
if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql-15 >/dev/null
fi
[ -d /etc/postgresql/15/main ] || pg_createcluster 15 main --port "$PORT" >/dev/null
if [ "$(pg_conftool -s 15 main show port)" != "$PORT" ]; then
    pg_ctlcluster 15 main stop 2>/dev/null || true
    pg_conftool 15 main set port "$PORT"
fi
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 -p "$PORT" && break; sleep 1; done
su_psql() { runuser -u postgres -- psql -p "$PORT" -v ON_ERROR_STOP=1 -qAt "$@"; }
su_psql -c "DO \$\$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '$ROLE') THEN CREATE ROLE $ROLE LOGIN; END IF; END\$\$" \
        -c "ALTER ROLE $ROLE PASSWORD '$PASS'"
[ "${1:-}" = "--fresh" ] && su_psql -c "DROP DATABASE IF EXISTS $DB WITH (FORCE)"
if [ -z "$(su_psql -c "SELECT 1 FROM pg_database WHERE datname = '$DB'")" ]; then
    su_psql -c "CREATE DATABASE $DB OWNER $ROLE ENCODING 'UTF8' TEMPLATE template0"
    PGPASSWORD=$PASS psql -h 127.0.0.1 -p "$PORT" -U "$ROLE" -d "$DB" -v ON_ERROR_STOP=1 -q \
        -f "$DIR/schema.sql" $(for f in "$DIR"/stubs*.sql; do echo -f "$f"; done) -f "$DIR/settings.sql" >/dev/null
fi
echo "Host=127.0.0.1;Port=$PORT;Database=$DB;Username=$ROLE;Password=$PASS"
