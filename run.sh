#!/usr/bin/env bash
# Installs, builds, starts and stops the site, and runs the tests.
#   bash run.sh start   install what is missing, build, start PostgreSQL, the SQL Server stand-in,
#                       the Mono FastCGI server and nginx; prints the site's URL
#   bash run.sh stop    stop them again
#   bash run.sh test    the same start on a fresh database, the tests, then stop
# Settings: SITE_PORT (8080), TDS_PORT (1433, also in Web.config and tests/app.config), FCGI_PORT (9000).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
SITE_PORT=${SITE_PORT:-8080}
TDS_PORT=${TDS_PORT:-1433}
FCGI_PORT=${FCGI_PORT:-9000}
STATE=$ROOT/.run
WEBROOT=$ROOT/fenvoRia/webroot
PACKAGES="mono-complete mono-fastcgi-server4 nginx-light postgresql"

install() {
    local missing=""
    for p in $PACKAGES; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
    fi
}

build() {
    dotnet build fenvoRia.sln -nologo -v q
}

wait_port() {
    for _ in $(seq 1 60); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 1
    done
    echo "nothing answers on port $1" >&2
    return 1
}

db_start() {
    local fresh=$1 ver
    ver=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
    [ -d "/etc/postgresql/$ver/main" ] || pg_createcluster "$ver" main >/dev/null
    pg_ctlcluster "$ver" main start 2>/dev/null || true
    su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='root'\"" | grep -q 1 \
        || su postgres -c "createuser -s root"
    [ "$fresh" = fresh ] && dropdb --if-exists jj_counter
    if ! psql -lqt | cut -d'|' -f1 | grep -qw jj_counter; then
        createdb jj_counter
        psql -q -v ON_ERROR_STOP=1 -d jj_counter -f DAL/sql/jj_Counter.sql
    fi
    nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll --port "$TDS_PORT" \
        --pg "Host=/var/run/postgresql;Database=jj_counter;Username=root" >"$STATE/standin.log" 2>&1 &
    echo $! >"$STATE/standin.pid"
    wait_port "$TDS_PORT"
}

web_start() {
    mkdir -p "$STATE/nginx"
    cat >"$STATE/nginx.conf" <<EOF
worker_processes 1;
pid $STATE/nginx.pid;
error_log $STATE/nginx-error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log $STATE/nginx-access.log;
    client_body_temp_path $STATE/nginx/body;
    fastcgi_temp_path $STATE/nginx/fastcgi;
    proxy_temp_path $STATE/nginx/proxy;
    uwsgi_temp_path $STATE/nginx/uwsgi;
    scgi_temp_path $STATE/nginx/scgi;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $WEBROOT;
        index Default.aspx;
        location ~* (^/bin/|\.(config|cs)\$) { deny all; }
        location ~* \.(aspx|axd|ashx)\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param HTTP_HOST \$host:\$server_port;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
EOF
    nohup fastcgi-mono-server4 /applications=/:"$WEBROOT" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
        >"$STATE/fastcgi.log" 2>&1 &
    echo $! >"$STATE/fastcgi.pid"
    nginx -c "$STATE/nginx.conf"
    wait_port "$SITE_PORT"
    wait_port "$FCGI_PORT"
    # The first request compiles the pages; wait for it.
    curl -s -o /dev/null -m 120 "http://127.0.0.1:$SITE_PORT/Default.aspx" || true
}

start() {
    local fresh=${1:-keep}
    install
    mkdir -p "$STATE"
    stop >/dev/null 2>&1 || true
    build
    db_start "$fresh"
    web_start
    echo "Site: http://127.0.0.1:$SITE_PORT/Default.aspx"
}

stop() {
    [ -f "$STATE/nginx.pid" ] && nginx -c "$STATE/nginx.conf" -s stop 2>/dev/null || true
    for p in fastcgi standin; do
        if [ -f "$STATE/$p.pid" ]; then
            kill "$(cat "$STATE/$p.pid")" 2>/dev/null || true
            rm -f "$STATE/$p.pid"
        fi
    done
    pkill -f "fastcgi-mono-server4.exe /applications=/:$WEBROOT" 2>/dev/null || true
    for v in $(ls /usr/lib/postgresql 2>/dev/null); do pg_ctlcluster "$v" main stop 2>/dev/null || true; done
}

run_tests() {
    trap stop EXIT
    start fresh
    SITE_URL="http://127.0.0.1:$SITE_PORT" dotnet test tests/Tests.csproj -nologo
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test) run_tests ;;
    *) echo "usage: bash run.sh start|stop|test" >&2; exit 2 ;;
esac
