#!/bin/bash
# Builds the site, creates its database when missing and serves it on 127.0.0.1:$PORT
# (default 8080) with nginx + fastcgi-mono-server4, in the foreground.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build src -v q -nologo
[ -f src/App_Data/Database1.sqlite ] || sqlite3 src/App_Data/Database1.sqlite < src/App_Data/Database1.sql
run=/tmp/firsttry-$PORT
mkdir -p "$run"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$((PORT + 1)) &
trap "kill $!" EXIT
nginx -c "$run/nginx.conf"
