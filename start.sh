#!/usr/bin/env bash
# Starts the service on http://127.0.0.1:9000/: PostgreSQL (creating the database and schema when missing),
# Mono's FastCGI server with the site and nginx in front of it (they stand in for SQL Server and IIS).
# "./start.sh stop" stops the FastCGI server and nginx.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
SITE="$ROOT/src/oAuth/WebApi"
RUN=/tmp/zalrimex-run
mkdir -p "$RUN"

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

[ -f "$SITE/bin/oAuth.WebApi.dll" ] || dotnet build "$SITE/oAuth.WebApi.csproj" -nologo -v q

# PostgreSQL: cluster, role, database and schema
PGVER="$(ls /etc/postgresql | sort -n | tail -1)"
pg_ctlcluster "$PGVER" main status >/dev/null 2>&1 || pg_ctlcluster "$PGVER" main start
psql_pg() { su postgres -c "psql -qtAc \"$1\""; }
[ "$(psql_pg "SELECT 1 FROM pg_roles WHERE rolname='zalrimex'")" = 1 ] || psql_pg "CREATE ROLE zalrimex LOGIN PASSWORD 'zalrimex'"
[ "$(psql_pg "SELECT 1 FROM pg_database WHERE datname='zalrimex'")" = 1 ] || psql_pg "CREATE DATABASE zalrimex OWNER zalrimex"
PGPASSWORD=zalrimex PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -U zalrimex -d zalrimex -q -v ON_ERROR_STOP=1 -f "$ROOT/src/Zalrimex/Data/schema.sql"

stop

nohup fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:9001 >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    server {
        listen 127.0.0.1:9000;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:9001;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"

# The first request starts the application
for i in $(seq 1 120); do
    code="$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:9000/api/Token/RefeshTokenMain || true)"
    if [ "$code" = 401 ] || [ "$code" = 200 ]; then echo "Service ready on http://127.0.0.1:9000/"; exit 0; fi
    sleep 1
done
echo "The service did not start; see $RUN/fastcgi.log" >&2
exit 1
