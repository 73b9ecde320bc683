#!/usr/bin/env bash
# Starts PostgreSQL (creating and seeding the database when it is not there), builds the site and serves
# the client (investor) site and the admin (dealer) site on 127.0.0.1: fastcgi-mono-server4 behind nginx.
#   ./start.sh           start, printing the two addresses
#   ./start.sh --reseed  the same, with the database created and seeded anew
#   ./start.sh stop      stop all that it started
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/run
CLIENT_PORT=${CLIENT_PORT:-8081}
ADMIN_PORT=${ADMIN_PORT:-8082}
PG_VERSION=$(ls /usr/lib/postgresql | sort -n | tail -1)
DB=unitholdings
mkdir -p "$RUN"

as_postgres() { (cd / && runuser -u postgres -- "$@"); }

stop_servers() {
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop 2>/dev/null || true
    for pidfile in "$RUN"/mono-*.pid; do
        if [ -f "$pidfile" ]; then
            pid=$(cat "$pidfile")
            kill "$pid" 2>/dev/null || true
            while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
            rm -f "$pidfile"
        fi
    done
}

stop() {
    stop_servers
    if [ -f "$RUN/postgres.started" ]; then
        pg_ctlcluster "$PG_VERSION" main stop || true
        rm -f "$RUN/postgres.started"
    fi
}

if [ "${1:-}" = "stop" ]; then
    stop
    exit 0
fi

stop_servers

# PostgreSQL, with the database and its seed
pg_lsclusters -h | grep -q "^$PG_VERSION main" || pg_createcluster "$PG_VERSION" main
if ! pg_lsclusters -h | grep -q "^$PG_VERSION main .* online"; then
    pg_ctlcluster "$PG_VERSION" main start
    touch "$RUN/postgres.started"
fi
as_postgres psql -qtAc "SELECT 1 FROM pg_roles WHERE rolname = '$DB'" | grep -q 1 ||
    as_postgres psql -qc "CREATE ROLE $DB LOGIN PASSWORD '$DB'"
[ "${1:-}" = "--reseed" ] && as_postgres dropdb --if-exists --force "$DB"
if ! as_postgres psql -qtAc "SELECT 1 FROM pg_database WHERE datname = '$DB'" | grep -q 1; then
    as_postgres createdb -O "$DB" "$DB"
    cat "$ROOT/db/schema.sql" "$ROOT/db/seed.sql" |
        PGPASSWORD=$DB psql -q -v ON_ERROR_STOP=1 -h localhost -U "$DB" -d "$DB" >/dev/null
fi

# The site's assembly, and the admin site: the same site with IsAdminUser on
dotnet build "$ROOT/src/UnitHoldings.csproj" -nologo -v q -clp:ErrorsOnly
rm -rf "$RUN/admin"
cp -r "$ROOT/src" "$RUN/admin"
sed -i 's|key="IsAdminUser" value="false"|key="IsAdminUser" value="true"|' "$RUN/admin/web.config"

start_site() {
    nohup fastcgi-mono-server4 "/applications=/:$2/" "/socket=tcp:127.0.0.1:$(($3 + 1000))" >"$RUN/mono-$1.log" 2>&1 &
    echo $! >"$RUN/mono-$1.pid"
}
start_site client "$ROOT/src" "$CLIENT_PORT"
start_site admin "$RUN/admin" "$ADMIN_PORT"

# nginx: one server a site, handing the pages to that site's fastcgi-mono-server4
server_block() {
    cat <<CONF
    server {
        listen 127.0.0.1:$1;
        root $2;
        location /stubs/ { alias $ROOT/stubs/; }
        location / {
            fastcgi_pass 127.0.0.1:$(($1 + 1000));
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
CONF
}
mkdir -p "$RUN/tmp"
cat >"$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
$(server_block "$CLIENT_PORT" "$ROOT/src")
$(server_block "$ADMIN_PORT" "$RUN/admin")
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN"

# Wait until both sites answer (the first request compiles the pages)
for port in "$CLIENT_PORT" "$ADMIN_PORT"; do
    for _ in $(seq 1 120); do
        code=$(curl -s -L -b "" -o /dev/null -w '%{http_code}' \
            "http://127.0.0.1:$port/SignIn.axd?UserId=INV003&GroupId=G1&XPlazaGroupId=1&MFExchangeId=1" || true)
        [ "$code" = 200 ] && break
        sleep 1
    done
done
echo "Client (investor) site: http://127.0.0.1:$CLIENT_PORT/frmUnitHoldings.aspx"
echo "Admin (dealer) site:    http://127.0.0.1:$ADMIN_PORT/frmUnitHoldings.aspx"
