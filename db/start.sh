#!/usr/bin/env bash
# Starts this machine's PostgreSQL 15 cluster if it is down, gives it the password and database that the
# default PELDEBEX_DB connection string names, and loads schema.sql. Run as root; safe to run again.
set -euo pipefail
cd "$(dirname "$0")"
pg_lsclusters -h | grep -q '^15 main' || pg_createcluster 15 main
pg_lsclusters -h | grep -q '^15 main .* online' || pg_ctlcluster 15 main start
as_postgres() { su postgres -s /bin/sh -c "cd / && $1"; }
as_postgres "psql -q -c \"ALTER USER postgres PASSWORD 'postgres'\""
as_postgres "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'peldebex'\"" | grep -q 1 || as_postgres "createdb peldebex"
PGPASSWORD=postgres PGOPTIONS="-c client_min_messages=warning" psql -q -h localhost -U postgres -d peldebex -v ON_ERROR_STOP=1 -f schema.sql
