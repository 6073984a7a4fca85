#!/usr/bin/env bash
# Ends the nginx and fastcgi-mono-server4 that host/start.sh started for NAME (default: site), and the registry's
# stand-in, the SQL Server stand-in and the mail server when no other site runs (the stand-in's databases stay in .host/sqlserver).
root=$(cd "$(dirname "$0")/.." && pwd)
state=$root/.host/${1:-site}
if [ -f "$state/nginx.pid" ]; then
    kill "$(cat "$state/nginx.pid")" 2>/dev/null && echo "nginx stopped"
    rm -f "$state/nginx.pid"
fi
if [ -f "$state/fastcgi.pid" ]; then
    pid=$(cat "$state/fastcgi.pid")
    kill -- -"$pid" 2>/dev/null || kill "$pid" 2>/dev/null && echo "fastcgi-mono-server4 stopped"
    rm -f "$state/fastcgi.pid"
fi
# The stand-in ends with the last site (host/start.sh keeps it: KEEP_SQL=1).
others=
for f in "$root"/.host/*/fastcgi.pid; do
    [ "$f" = "$root/.host/queryinterface/fastcgi.pid" ] && continue
    [ -f "$f" ] && kill -0 "$(cat "$f")" 2>/dev/null && others=1
done
# The registry's stand-in that host/start.sh served as "queryinterface" ends with the last site.
if [ -z "${KEEP_SQL:-}" ] && [ -z "$others" ] && [ -f "$root/.host/queryinterface/fastcgi.pid" ]; then
    KEEP_SQL=1 "$root/host/stop.sh" queryinterface >/dev/null && echo "registry stand-in stopped"
fi
if [ -z "${KEEP_SQL:-}" ] && [ -z "$others" ] && [ -f "$root/.host/sqlserver/server.pid" ]; then
    pid=$(cat "$root/.host/sqlserver/server.pid")
    kill -- -"$pid" 2>/dev/null || kill "$pid" 2>/dev/null && echo "SQL Server stand-in stopped"
    rm -f "$root/.host/sqlserver/server.pid"
    for i in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
fi
# The mail server ends with the last site too (its Maildir stays in .host/mail).
if [ -z "${KEEP_SQL:-}" ] && [ -z "$others" ] && [ -f "$root/.host/mail/server.pid" ]; then
    kill -- -"$(cat "$root/.host/mail/server.pid")" 2>/dev/null && echo "mail server stopped"
    rm -f "$root/.host/mail/server.pid"
fi
exit 0
