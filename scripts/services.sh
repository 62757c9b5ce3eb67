# Starts and stops the site and its stand-ins on this machine. Sourced by scripts/site.sh and scripts/test.sh.
# Ports (settings): HTTP_PORT 8080, FCGI_PORT 9000, SQL_PORT 14330 (Web.config's connection string),
# KEYWORD_PORT 18081 (Web.config's proxy), SMTP_PORT 25 (Web.config's mail settings).
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
WEBROOT=$ROOT/BraleBex.Web/src
HTTP_PORT=${HTTP_PORT:-8080} FCGI_PORT=${FCGI_PORT:-9000} SQL_PORT=${SQL_PORT:-14330}
KEYWORD_PORT=${KEYWORD_PORT:-18081} SMTP_PORT=${SMTP_PORT:-25}
# The password the SQL Server stand-in asks of sa: the one Web.config's connection string carries.
SQL_PASSWORD=$(grep -o 'Password=[^;"]*' "$WEBROOT/Web.config" | head -n 1 | cut -d= -f2)
export MONO_IOMAP=all

build_all() {
  dotnet build "$ROOT/BraleBex.slnx" -c Release -nologo -v q || return 1
}

wait_port() { # port, what
  for _ in $(seq 1 120); do
    (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
    sleep 0.5
  done
  echo "$2 did not start on port $1" >&2; return 1
}

start_services() { # data folder (database, mail, logs)
  DATA=$1; mkdir -p "$DATA/mail" "$DATA/nginx"
  PIDS=()
  dotnet "$ROOT/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll" --port $SQL_PORT --data "$DATA" --password "$SQL_PASSWORD" \
    --schema "$ROOT/BraleBex.Web/sql/BraleBex.sql" > "$DATA/sqlserver.log" 2>&1 & PIDS+=($!)
  dotnet "$ROOT/stubs/KeywordService/bin/Release/net10.0/KeywordService.dll" --port $KEYWORD_PORT > "$DATA/keyword.log" 2>&1 & PIDS+=($!)
  dotnet "$ROOT/stubs/SmtpServer/bin/Release/net10.0/SmtpServer.dll" --port $SMTP_PORT --dir "$DATA/mail" > "$DATA/smtp.log" 2>&1 & PIDS+=($!)
  (cd "$WEBROOT" && exec fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:$FCGI_PORT) > "$DATA/fastcgi.log" 2>&1 & PIDS+=($!)
  sed -e "s|RUNDIR|$DATA/nginx|g; s|HTTPPORT|$HTTP_PORT|; s|FCGIPORT|$FCGI_PORT|; s|WEBROOT|$WEBROOT|" \
    "$ROOT/scripts/nginx.conf" > "$DATA/nginx/nginx.conf"
  nginx -c "$DATA/nginx/nginx.conf" -p "$DATA/nginx" > "$DATA/nginx/nginx.log" 2>&1 & PIDS+=($!)
  trap stop_services EXIT
  wait_port $SQL_PORT "SQL Server stand-in" && wait_port $KEYWORD_PORT "keyword service" &&
    wait_port $SMTP_PORT "SMTP stand-in" && wait_port $FCGI_PORT "fastcgi-mono-server4" && wait_port $HTTP_PORT nginx
}

stop_services() {
  for pid in "${PIDS[@]}"; do pkill -P "$pid" 2>/dev/null; kill "$pid" 2>/dev/null; done
  wait 2>/dev/null
}
