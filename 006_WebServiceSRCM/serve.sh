#!/usr/bin/env bash
# Serves 006 WebServiceSRCM on http://127.0.0.1:HTTP_PORT/ with fastcgi-mono-server4 behind nginx,
# against the SQL Server stand-in.
#   006_WebServiceSRCM/serve.sh [HTTP_PORT] [DB_PORT] [CATALOG]
# Without DB_PORT it starts the stand-in itself (stubs/SqlServer, loaded with database/schema.sql).
# Build first: dotnet build 006_WebServiceSRCM/src/WebServiceSRCM.csproj (and stubs/SqlServer).
# Writes the INI (ruta) and the nginx config into a run folder and src/local.config naming the INI;
# stops everything it started on SIGTERM/SIGINT.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
SITE=$ROOT/006_WebServiceSRCM/src
HTTP_PORT=${1:-8006}
DB_PORT=${2:-}
CATALOG=${3:-softrestaurant}
RUN=${TMPDIR:-/tmp}/srcm006-$HTTP_PORT
rm -rf "$RUN"; mkdir -p "$RUN/logs"
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1])'; }
pids=()
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null; exit 0; }
trap stop TERM INT

if [ -z "$DB_PORT" ]; then
  DB_PORT=$(free_port)
  dotnet stubs/SqlServer/bin/Debug/SqlServerStandIn.dll --port "$DB_PORT" --data "$RUN/data" \
    --script database/schema.sql > "$RUN/logs/sqlserver.log" 2>&1 &
  pids+=($!)
fi

cat > "$RUN/SoftRestaurant.ini" <<EOF
[DBSOFTRESTAURANT]
DataSource=127.0.0.1,$DB_PORT
Catalog=$CATALOG
User=sa
Pwd=$(printf sa | base64)
autenticacion=0
EOF
cat > "$SITE/local.config" <<EOF
<appSettings>
  <add key="ruta" value="$RUN/SoftRestaurant.ini" />
</appSettings>
EOF

FCGI_PORT=$(free_port)
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/tmp;
  fastcgi_temp_path $RUN/tmp;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
EOF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  > "$RUN/logs/fastcgi.log" 2>&1 &
pids+=($!)
"$(command -v nginx || echo /usr/sbin/nginx)" -c "$RUN/nginx.conf" -p "$RUN" &
pids+=($!)
echo "006 WebServiceSRCM: http://127.0.0.1:$HTTP_PORT/  (database 127.0.0.1,$DB_PORT $CATALOG; logs in $RUN/logs)"
wait
