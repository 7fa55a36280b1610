#!/usr/bin/env bash
# Starts PostgreSQL (Debian's package), creates the shop's database "belrivel" (role belrivel/belrivel)
# (DB_NAME overrides the name) and, when the database is new, applies db/schema.sql and db/data.sql. RESET=1 drops and recreates it.
set -e
DB=${DB_NAME:-belrivel}
cd "$(dirname "$0")/.."
if ! command -v pg_ctlcluster >/dev/null; then apt-get update -qq && apt-get install -y -qq postgresql >/dev/null; fi
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main >/dev/null
pg_ctlcluster "$ver" main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
psql_su() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_su "-tAc \"select 1 from pg_roles where rolname='belrivel'\"" | grep -q 1 ||
  psql_su "-c \"create role belrivel login password 'belrivel'\""
if [ "${RESET:-0}" = 1 ]; then psql_su "-c 'drop database if exists $DB'"; fi
if ! psql_su "-tAc \"select 1 from pg_database where datname='$DB'\"" | grep -q 1; then
  psql_su "-c 'create database $DB owner belrivel'"
  for f in db/schema.sql db/data.sql; do
    [ -f "$f" ] && PGPASSWORD=belrivel psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U belrivel -d $DB -f "$f" >/dev/null
  done
fi
echo "postgresql ready: $DB@127.0.0.1:5432"
