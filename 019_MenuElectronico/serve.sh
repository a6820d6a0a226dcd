#!/bin/bash
# Serves 019 MenuElectronico (src/ is the site) under fastcgi-mono-server4 behind nginx on
# http://127.0.0.1:PORT/. Unless --sql HOST,PORT names a running server, it first starts the SQL
# Server stand-in (stubs/SqlServer, loaded with database/schema.sql). It writes the connection INI
# and src/local.config (appSetting "ruta" -> that INI), then runs until stopped (Ctrl-C or SIGTERM).
# Build first: dotnet build 019_MenuElectronico/src/MenuElectronico.csproj stubs/SqlServer
#   bash 019_MenuElectronico/serve.sh [--port 8019] [--sql 127.0.0.1,1433] [--catalog softrestaurant]
set -e
here="$(cd "$(dirname "$0")" && pwd)"; root="$(dirname "$here")"; site="$here/src"
port=8019; sql=""; catalog=softrestaurant
while [ $# -gt 0 ]; do
  case "$1" in
    --port) port="$2"; shift 2;; --sql) sql="$2"; shift 2;; --catalog) catalog="$2"; shift 2;;
    *) echo "unknown option $1" >&2; exit 2;;
  esac
done
run="$(mktemp -d /tmp/menuelectronico.XXXXXX)"
pids=()
stop() { trap - EXIT INT TERM; for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null; rm -rf "$run"; exit 0; }
trap stop EXIT INT TERM
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1])'; }

if [ -z "$sql" ]; then
  sqlport=$(free_port); mkdir -p "$run/data"
  dotnet "$root/stubs/SqlServer/bin/Debug/SqlServerStandIn.dll" --port "$sqlport" --data "$run/data" \
    --script "$root/database/schema.sql" > "$run/sql.log" 2>&1 & pids+=($!)
  for i in $(seq 60); do grep -q '^listening' "$run/sql.log" 2>/dev/null && break; sleep 1; done
  sql="127.0.0.1,$sqlport"
fi

cat > "$run/SoftRestaurant.ini" <<INI
[DBSOFTRESTAURANT]
DataSource=$sql
Catalog=$catalog
User=sa
Pwd=$(printf sa | base64)
autenticacion=0
INI
cat > "$site/local.config" <<CFG
<appSettings>
  <add key="ruta" value="$run/SoftRestaurant.ini" />
</appSettings>
CFG

fcgi=$(free_port)
(cd "$site" && exec fastcgi-mono-server4 /socket=tcp:127.0.0.1:$fcgi /applications=/:"$site" > "$run/fastcgi.log" 2>&1) & pids+=($!)
mkdir -p "$run/nginx"
cat > "$run/nginx/nginx.conf" <<NGINX
user root;
worker_processes 1;
error_log $run/nginx/error.log;
pid $run/nginx/nginx.pid;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/nginx/body; fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy; uwsgi_temp_path $run/nginx/uwsgi; scgi_temp_path $run/nginx/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    client_max_body_size 30m;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
NGINX
nginx -p "$run/nginx" -c "$run/nginx/nginx.conf" -g 'daemon off;' & pids+=($!)
echo "listening http://127.0.0.1:$port/ (SQL Server at $sql, database $catalog)"
wait
