#!/usr/bin/env bash
# Builds the site and serves WebForm2.aspx: Mono's FastCGI server behind nginx, both on 127.0.0.1. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
WEB_PORT=${WEB_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
site=$PWD/src/MIREVEL
dotnet build src/MIREVEL -nologo -v q
nginx_dir=$(mktemp -d)
sed "s|WEB_PORT|$WEB_PORT|; s|FASTCGI_PORT|$FASTCGI_PORT|; s|SITE|$site|" nginx.conf > "$nginx_dir/nginx.conf"
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
nginx -p "$nginx_dir" -c nginx.conf &
echo "http://127.0.0.1:$WEB_PORT/WebForm2.aspx"
wait
