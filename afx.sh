#!/usr/bin/env bash
# Lannera Afx Admin, as root: ./afx.sh install | test | start | stop (README.md)
set -euo pipefail
cd "$(dirname "$0")"
sql() { runuser -u postgres -- psql -qtAX -v ON_ERROR_STOP=1 -c "$1"; }
db() { # PostgreSQL up, role afx, database $1 from the schema when it is missing (or always, with $2)
  pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
  [ "$(sql "SELECT 1 FROM pg_roles WHERE rolname = 'afx'")" ] || sql "CREATE ROLE afx LOGIN PASSWORD 'afx'"
  [ -z "${2:-}" ] || sql "DROP DATABASE IF EXISTS $1 WITH (FORCE)"
  [ "$(sql "SELECT 1 FROM pg_database WHERE datname = '$1'")" ] && return
  sql "CREATE DATABASE $1 OWNER afx"
  PGPASSWORD=afx psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U afx -d "$1" -f src/App_Data/schema.sql >/dev/null
}
up() { [[ $(curl -so /dev/null -w '%{http_code}' http://127.0.0.1:8080/) =~ ^[23] ]]; }
case ${1:-} in
install)
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends curl mono-devel mono-fastcgi-server4 nginx-light postgresql \
    libmono-system-web-mvc3.0-cil libmono-system-web-razor2.0-cil libmono-system-web-webpages2.0-cil libmono-system-web-webpages-razor2.0-cil
  dotnet restore tests/Lannera.Afx.Admin.Tests.csproj ;;
test)
  db afx_test fresh
  dotnet test tests/Lannera.Afx.Admin.Tests.csproj ;;
start)
  db afx
  dotnet build src/Lannera.Afx.Admin.Web.csproj
  mkdir -p logs/tmp /tmp/lannera-afx-mail
  [ -f src/App_Data/domain-accounts.txt ] || cp stubs/domain-accounts.txt src/App_Data/
  "$0" stop
  nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >logs/fastcgi.log 2>&1 &
  echo $! >logs/fastcgi.pid
  nginx -p "$PWD/" -c nginx.conf
  for i in {1..90}; do up && break; sleep 1; done
  up || { tail logs/*.log; exit 1; }
  echo "Listening on http://127.0.0.1:8080/ (logs in logs/). Sign in as admin, password admin." ;;
stop)
  for name in nginx fastcgi; do # and wait until each has ended, so that a new start finds its port free
    [ -f logs/$name.pid ] || continue
    pid=$(cat logs/$name.pid)
    kill "$pid" 2>/dev/null || true
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    rm -f logs/$name.pid
  done ;;
*) echo "usage: $0 install|test|start|stop" >&2; exit 2 ;;
esac
