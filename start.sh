#!/usr/bin/env bash
# The one way the program is run: builds if needed, starts PostgreSQL, the SQL Server stand-in,
# the stand-ins of the outside services, fastcgi-mono-server4 and nginx, and prints the URL.
#   ./start.sh             everything
#   ./start.sh --services  everything but the web host (what the tests need beside it)
set -eu
cd "$(dirname "$0")"
root=$(pwd)
export MONO_IOMAP=all
run=${IXNERIX_RUN:-/tmp/ixnerix}
mkdir -p "$run"

[ -f 012_ASP/src/_/bin/Ixnerix.Web.dll ] || [ "${1:-}" = --services ] || dotnet build Ixnerix.sln -v q -nologo

# == database (PostgreSQL) ==
# Debian's PostgreSQL on 127.0.0.1 with its own data folder under $run; the database Ixnerix is created once,
# loaded with the T-SQL compatibility objects and then the schema files of the data access layer in name order.
pgport=${IXNERIX_PG_PORT:-55432}
pgdata=$run/pgdata
pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
aspg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
pgsql() { "$pgbin/psql" -h 127.0.0.1 -p "$pgport" -U postgres -X -q -v ON_ERROR_STOP=1 "$@"; }
if [ ! -f "$pgdata/PG_VERSION" ]; then
  mkdir -p "$pgdata"; [ "$(id -u)" = 0 ] && chmod o+x "$run" && chown postgres "$pgdata"
  aspg "$pgbin/initdb" -D "$pgdata" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >"$run/initdb.log"
  # no JIT: EF's large Include queries (UNION ALL of dozens of joins) cost enough for it, and LLVM then takes
  # most of a minute to compile a query that runs in milliseconds
  printf "listen_addresses = '127.0.0.1'\nunix_socket_directories = ''\nfsync = off\njit = off\n" >>"$pgdata/postgresql.conf"
fi
if ! aspg "$pgbin/pg_ctl" -D "$pgdata" status >/dev/null 2>&1; then
  [ "$(id -u)" = 0 ] && touch "$run/postgres.log" && chown postgres "$run/postgres.log"
  aspg "$pgbin/pg_ctl" -D "$pgdata" -l "$run/postgres.log" -o "-p $pgport" -w start >/dev/null
fi
if [ -z "$(pgsql -d postgres -tAc "select 1 from pg_database where datname = 'Ixnerix'")" ]; then
  pgsql -d postgres -c 'drop database if exists "Ixnerix_load"' -c 'create database "Ixnerix_load"' \
    -c 'alter database "Ixnerix_load" set search_path = dbo, pg_catalog'
  for f in stubs/SqlServerStandIn/tsql-compat.sql $(ls 010_IxnerixDataAccessLayer/Database/*.sql 2>/dev/null | sort); do
    pgsql -d Ixnerix_load -f "$f" >/dev/null
  done
  pgsql -d postgres -c 'alter database "Ixnerix_load" rename to "Ixnerix"'
fi

# == SQL Server stand-in ==
# stubs/SqlServerStandIn: speaks TDS on 127.0.0.1:$IXNERIX_SQL_PORT (default 1433) and runs the SQL on PostgreSQL.
# Rebuilt when its sources changed; a running stand-in older than its build is restarted.
sqlport=${IXNERIX_SQL_PORT:-1433}
standin=stubs/SqlServerStandIn/bin/Debug/SqlServerStandIn.exe
if [ ! -f $standin ] || [ -n "$(find stubs/SqlServerStandIn \( -name '*.cs' -o -name '*.csproj' -o -name App.config \) -not -path '*/obj/*' -newer $standin)" ]; then
  dotnet build stubs/SqlServerStandIn/SqlServerStandIn.csproj -v q -nologo >/dev/null
fi
answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
standinproc=$(ss -ltnpH "sport = :$sqlport" 2>/dev/null | grep -o 'pid=[0-9]*' | head -1 | cut -d= -f2 || true)
if [ -n "$standinproc" ] && grep -q SqlServerStandIn.exe "/proc/$standinproc/cmdline" 2>/dev/null \
   && [ "$(stat -c %Y $standin)" -gt "$(date -d "$(ps -o lstart= -p "$standinproc")" +%s)" ]; then
  kill "$standinproc"; for i in $(seq 50); do answers "$sqlport" || break; sleep 0.1; done
fi
if ! answers "$sqlport"; then
  IXNERIX_SQL_PORT=$sqlport IXNERIX_PG_PORT=$pgport nohup mono $standin >"$run/sqlserver-standin.log" 2>&1 &
  for i in $(seq 100); do answers "$sqlport" && break; sleep 0.2; done
  answers "$sqlport" || { echo "SQL Server stand-in did not start, see $run/sqlserver-standin.log" >&2; exit 1; }
fi

# == outside-service stand-ins ==
# stubs/OutsideServices on 127.0.0.1: SMS gateway (IXNERIX_SMS_PORT, default 9081), SMTP (IXNERIX_SMTP_PORT, 2525),
# push (IXNERIX_PUSH_PORT, 9082), link shortener (IXNERIX_LINK_PORT, 9083); what they receive is kept under $run/outside
# (sms/sent, sms/received, mail/*.eml, push/*.json, links/links.txt). web.config's appSettings point at the default ports.
# An SMS reply reaches the site through the gateway: curl "http://127.0.0.1:9081/receive?from=0701234567&text=ja"
outside=stubs/OutsideServices/bin/Debug/OutsideServices.exe
if [ ! -f $outside ] || [ -n "$(find stubs/OutsideServices -name '*.cs' -newer $outside)" ]; then
  dotnet build stubs/OutsideServices/OutsideServices.csproj -v q -nologo >/dev/null
fi
smsport=${IXNERIX_SMS_PORT:-9081}
smtpport=${IXNERIX_SMTP_PORT:-2525}
if ! answers "$smsport"; then
  IXNERIX_SMS_PORT=$smsport IXNERIX_SMTP_PORT=$smtpport IXNERIX_PUSH_PORT=${IXNERIX_PUSH_PORT:-9082} \
    IXNERIX_LINK_PORT=${IXNERIX_LINK_PORT:-9083} IXNERIX_OUTSIDE_DATA="$run/outside" \
    IXNERIX_SMS_IN_URL="http://127.0.0.1:${IXNERIX_PORT:-8080}/sms/in.aspx" nohup mono $outside >"$run/outside-services.log" 2>&1 &
  for i in $(seq 50); do answers "$smsport" && answers "$smtpport" && break; sleep 0.2; done
  answers "$smtpport" || { echo "outside-service stand-ins did not start, see $run/outside-services.log" >&2; exit 1; }
fi

[ "${1:-}" = --services ] && exit 0

# == web host ==
# fastcgi-mono-server4 runs the web root 012_ASP/src/_ on 127.0.0.1 (FastCGI port IXNERIX_FCGI_PORT, default 9074);
# nginx (012_ASP/nginx.conf, filled in as $run/nginx.conf) serves it on 127.0.0.1, port IXNERIX_PORT (default 8080).
# Each is started only when its port does not answer yet.
port=${IXNERIX_PORT:-8080}
fcgiport=${IXNERIX_FCGI_PORT:-9074}
webroot=$root/012_ASP/src/_
mkdir -p "$webroot/App_Data/pdf/Ixnerix" "$webroot/App_Data/invoice" "$webroot/excel" "$run/nginx"
cp -u 008_IxnerixBusinessObject/Templates/*.pdf "$webroot/App_Data/invoice/"
# the per-install keys (web.config's appSettings file), made once
if [ ! -f "$webroot/App_Data/local.config" ]; then
  key() { head -c "$1" /dev/urandom | base64; }
  printf '<appSettings>\n  <add key="SimpleAesKey" value="%s" />\n  <add key="SimpleAesVector" value="%s" />\n  <add key="JwtSecret" value="%s" />\n  <add key="cmsAdminUsername" value="siteadmin" />\n  <add key="cmsAdminPassword" value="%s" />\n</appSettings>\n' \
    "$(key 32)" "$(key 16)" "$(key 32)" "$(key 18)" >"$webroot/App_Data/local.config"
fi
if ! answers "$fcgiport"; then
  (cd "$webroot" && exec nohup fastcgi-mono-server4 /applications=/:"$webroot" /socket=tcp:127.0.0.1:"$fcgiport" \
    /logfile="$run/fastcgi.log" /loglevels=Standard >"$run/fastcgi.out" 2>&1) &
  echo $! >"$run/fastcgi.pid"
  for i in $(seq 150); do answers "$fcgiport" && break; sleep 0.2; done
  answers "$fcgiport" || { echo "fastcgi-mono-server4 did not start, see $run/fastcgi.out" >&2; exit 1; }
fi
if ! answers "$port"; then
  sed -e "s|@PORT@|$port|g" -e "s|@ROOT@|$webroot|g" -e "s|@RUN@|$run|g" -e "s|@FCGI@|$fcgiport|g" 012_ASP/nginx.conf >"$run/nginx.conf"
  nginx -q -e "$run/nginx-error.log" -p "$run/nginx" -c "$run/nginx.conf"
  for i in $(seq 50); do answers "$port" && break; sleep 0.2; done
  answers "$port" || { echo "nginx did not start, see $run/nginx-error.log" >&2; exit 1; }
fi
echo "Ixnerix: http://127.0.0.1:$port/"
