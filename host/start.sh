#!/usr/bin/env bash
# Builds the solution and serves the web application 015_Web/src on http://127.0.0.1:$PORT/
# through nginx and fastcgi-mono-server4 (both bound to 127.0.0.1).
#   host/start.sh                  build, then serve the site (NAME=site, PORT=8080)
#   NAME=x APP=dir PORT=n NOBUILD=1 host/start.sh   serve another application folder
# host/stop.sh NAME ends what this started; the state (pids, logs) is kept in .host/NAME.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
NAME=${NAME:-site}
APP=${APP:-$root/015_Web/src}
APP=$(cd "$APP" && pwd)
PORT=${PORT:-8080}
FCGIPORT=${FCGIPORT:-$((PORT + 1000))}
state=$root/.host/$NAME
if [ -z "${NOBUILD:-}" ]; then
    dotnet build "$root/Enterprise.sln" -nologo -v q -clp:NoSummary
fi
"$root/host/stop.sh" "$NAME" >/dev/null 2>&1 || true
mkdir -p "$state"
sed -e "s|@STATE@|$state|g" -e "s|@APP@|$APP|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGIPORT@|$FCGIPORT|g" \
    "$root/host/nginx.conf" > "$state/nginx.conf"
export MONO_IOMAP=all
# setsid: the server gets a process group of its own, which stop.sh ends as a whole.
setsid fastcgi-mono-server4 /applications=/:"$APP" /socket=tcp:127.0.0.1:"$FCGIPORT" \
    /printlog=false </dev/null >"$state/fastcgi.log" 2>&1 &
echo $! > "$state/fastcgi.pid"
nginx -p "$state" -c "$state/nginx.conf"
for i in $(seq 1 60); do
    if (exec 3<>/dev/tcp/127.0.0.1/"$FCGIPORT") 2>/dev/null; then
        echo "serving $APP on http://127.0.0.1:$PORT/"
        exit 0
    fi
    sleep 1
done
echo "fastcgi-mono-server4 did not start; see $state/fastcgi.log" >&2
exit 1
