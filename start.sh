#!/usr/bin/env bash
# Starts the back end on this machine (127.0.0.1 only): PostgreSQL, the SQL Server stand-in, the SMTP stand-in,
# fastcgi-mono-server4 and nginx (http and https).
#   ./start.sh        everything (build first: dotnet build BackEnd.sln)
#   ./start.sh db     PostgreSQL and the SQL Server stand-in only (the tests need no more)
#   ./start.sh stop   stops what this script started
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
mkdir -p "$run/tmp" "$run/mail" "$run/nginx"
export TMPDIR=$run/tmp MONO_IOMAP=all
SQL_PORT=14330 SMTP_PORT=2525 FCGI_PORT=9100 HTTP_PORT=${HTTP_PORT:-8080} HTTPS_PORT=${HTTPS_PORT:-8443}

up() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
wait_port() { for _ in $(seq 1 120); do up "$1" && return 0; sleep 0.5; done; echo "port $1 did not open" >&2; return 1; }
stop_pid() { [ -f "$run/$1.pid" ] && kill "$(cat "$run/$1.pid")" 2>/dev/null; rm -f "$run/$1.pid"; }

if [ "${1:-}" = stop ]; then
  [ -f "$run/nginx.pid" ] && nginx -p "$run/nginx" -c "$run/nginx/nginx.conf" -s stop 2>/dev/null || true
  stop_pid fastcgi; stop_pid standin; stop_pid smtp
  [ -f "$run/pg.started" ] && pg_ctlcluster 15 main stop && rm -f "$run/pg.started"
  exit 0
fi

# 1. PostgreSQL, and the stand-in's role
if ! pg_ctlcluster 15 main status >/dev/null 2>&1; then pg_ctlcluster 15 main start; touch "$run/pg.started"; fi
su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='standin'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create role standin login superuser password 'standin'\""

# 2. The SQL Server stand-in (stubs/SqlServer)
if ! up $SQL_PORT; then
  setsid nohup dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll" --port $SQL_PORT \
    --pg "Host=127.0.0.1;Port=5432;Username=standin;Password=standin" \
    --init "ExampleShop=$root/stubs/ExternalShop.sql" </dev/null >"$run/standin.log" 2>&1 &
  echo $! >"$run/standin.pid"
  wait_port $SQL_PORT
fi
[ "${1:-}" = db ] && exit 0

# 3. The SMTP stand-in (stubs/Smtp): every mail the app sends lands in .run/mail
if ! up $SMTP_PORT; then
  setsid nohup dotnet "$root/stubs/Smtp/bin/Debug/net10.0/SmtpStandIn.dll" --port $SMTP_PORT --dir "$run/mail" </dev/null >"$run/smtp.log" 2>&1 &
  echo $! >"$run/smtp.pid"
  wait_port $SMTP_PORT
fi

# 4. The web app under fastcgi-mono-server4, behind nginx; with the picture folders a deployed site
#    carries (uploads land in ~/Temp, tagged stock pictures in ~/Image); nginx serves a copy of the gold-price page
mkdir -p "$root/WebAPI/src/Temp" "$root/WebAPI/src/Image/Purchase" "$run/gold"
cp "$root/stubs/GoldPrice/index.html" "$run/gold/"
if ! up $FCGI_PORT; then
  cd "$root/WebAPI/src"
  setsid nohup fastcgi-mono-server4 --applications=/:"$root/WebAPI/src" \
    --socket=tcp:127.0.0.1:$FCGI_PORT --printlog </dev/null >"$run/fastcgi.log" 2>&1 &
  echo $! >"$run/fastcgi.pid"; cd "$root"
  wait_port $FCGI_PORT
fi
if [ ! -f "$run/nginx/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
    -keyout "$run/nginx/key.pem" -out "$run/nginx/cert.pem" 2>/dev/null
fi
sed -e "s#@RUN@#$run#g" -e "s#@ROOT@#$root#g" -e "s#@HTTP@#$HTTP_PORT#g" -e "s#@HTTPS@#$HTTPS_PORT#g" \
  -e "s#@FCGI@#$FCGI_PORT#g" "$root/nginx.conf" >"$run/nginx/nginx.conf"
if ! up "$HTTP_PORT"; then nginx -p "$run/nginx" -c "$run/nginx/nginx.conf" </dev/null >/dev/null 2>&1; wait_port "$HTTP_PORT"; fi
echo "Back end: http://127.0.0.1:$HTTP_PORT/  https://127.0.0.1:$HTTPS_PORT/ (token: POST https://127.0.0.1:$HTTPS_PORT/token)"
