#!/usr/bin/env bash
# Starts the site: fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (default 8080), with the
# SQLite database file $CAP_DB (default src/App_Data/cap.db, created when missing). Builds first
# when src/bin is missing, and makes the data folders. Stops both on Ctrl+C or TERM.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
export PORT=${PORT:-8080} CAP_DB=${CAP_DB:-$here/src/App_Data/cap.db} MONO_IOMAP=all PATH=$PATH:/usr/sbin
[ -d "$here/src/node_modules" ] || (cd "$here/src" && npm install --no-audit --no-fund --silent)
[ -f "$here/src/bin/CAPEmployee.dll" ] || dotnet build "$here/src/CAPEmployee.csproj" -nologo -v q
mkdir -p "$here/src/tmpAttachments" "$here/src/Employee/Assignments" "$here/src/Employee/Responses"
run=$(mktemp -d /tmp/cap-site.XXXXXX) && chmod 755 "$run"
sed -e "s|@PORT@|$PORT|g" -e "s|@RUN@|$run|g" -e "s|@ROOT@|$here/src|g" "$here/host/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$here/src" /socket=unix:"$run/mono.sock" /printlog=false > "$run/mono.log" 2>&1 &
mono=$! nginx=""
trap 'kill $mono $nginx 2>/dev/null; wait; rm -rf "$run"' EXIT INT TERM
for _ in $(seq 50); do [ -S "$run/mono.sock" ] && break; sleep 0.2; done
chmod 666 "$run/mono.sock"
nginx -c "$run/nginx.conf" -e "$run/nginx-error.log" &
nginx=$!
echo "Site at http://127.0.0.1:$PORT/Login.aspx (database $CAP_DB)"
wait $mono
