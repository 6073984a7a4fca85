#!/usr/bin/env bash
# Builds the solution, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433, the mail server
# (Debian's aiosmtpd, the e-mails in .host/mail/Maildir) on 127.0.0.1:25, the registry's stand-in
# (stubs/CommunityServices/QueryInterface) on http://127.0.0.1:8090/ and serves the
# web application Web/src on http://127.0.0.1:$PORT/ through nginx and fastcgi-mono-server4 (all on 127.0.0.1).
#   host/start.sh                  build, then serve the site (NAME=site, PORT=8080)
#   NAME=x APP=dir PORT=n NOBUILD=1 host/start.sh   serve another application folder
# host/stop.sh NAME ends what this started; the state (pids, logs) is kept in .host/NAME, the stand-in's
# databases and log in .host/sqlserver (a new one is loaded from the areas' Sql scripts; delete it to begin again).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
NAME=${NAME:-site}
APP=${APP:-$root/Web/src}
APP=$(cd "$APP" && pwd)
PORT=${PORT:-8080}
FCGIPORT=${FCGIPORT:-$((PORT + 1000))}
state=$root/.host/$NAME
if [ -z "${NOBUILD:-}" ]; then
    dotnet build "$root/Enterprise.sln" -nologo -v q -clp:NoSummary
fi
KEEP_SQL=1 "$root/host/stop.sh" "$NAME" >/dev/null 2>&1 || true
mkdir -p "$state"

# The SQL Server stand-in, unless one already answers on 1433. A new state is loaded with each database's
# scripts (run in this order, split at GO); a script that fails stops the start with the stand-in's message.
sql=$root/.host/sqlserver
standin="mono $root/stubs/SqlServer/bin/Debug/net48/SqlServer.exe"
listening() { (exec 3<>/dev/tcp/127.0.0.1/"$1") 2>/dev/null; }
if ! listening 1433; then
    new=
    [ -d "$sql/data" ] || new=1
    mkdir -p "$sql"
    setsid $standin --port 1433 --state "$sql/data" --login sa:sa ${SQL_VERBOSE:+--verbose} </dev/null >>"$sql/server.log" 2>&1 &
    echo $! > "$sql/server.pid"
    for i in $(seq 1 30); do listening 1433 && break; sleep 1; done
    if [ -n "$new" ]; then
        w=$root/Web
        load() {
            db=$1; shift
            if ! $standin --run "$db" --port 1433 --login sa:sa "$@"; then
                echo "loading $db into the SQL Server stand-in failed; see $sql/server.log" >&2
                kill -- -"$(cat "$sql/server.pid")" 2>/dev/null; rm -rf "$sql/data" "$sql/server.pid"
                exit 1
            fi
        }
        c=$w/CALDETEC/Sql
        load CALDETEC $c/caldetec.sql $c/actions.sql $c/customers.sql $c/queries.sql $c/process.sql \
            $c/reports.sql $c/financial.sql $c/houses.sql $c/projects.sql $c/views.sql $c/designer.sql $c/seed.sql
        load HIS $(ls $w/Admissions5/Sql/*.sql 2>/dev/null) $w/Community/Sql/HIS.sql
        load gmis $w/Admissions5/Sql/gmis/gmis.sql
        load gmis_mellelia $w/Admissions5/Sql/gmis/gmis_mellelia.sql
        load fire2 $w/Community/Sql/fire2.sql
        load Shop $w/Community/Sql/Shop.sql
        load QYXX $w/Community/Sql/QYXX.sql
    fi
fi

# The mail server the site's e-mails go to (the code names mail.portal.example and mail.branora.example, port 25;
# a line of /etc/hosts points them at this machine): Debian's aiosmtpd on 127.0.0.1:25, unless one already answers,
# taking any account's sign-in and delivering each message to the Maildir .host/mail/Maildir.
grep -q "mail.portal.example" /etc/hosts || echo "127.0.0.1 mail.portal.example mail.branora.example" >> /etc/hosts \
    || echo "add '127.0.0.1 mail.portal.example mail.branora.example' to /etc/hosts for the site's e-mails" >&2
if ! listening 25; then
    mkdir -p "$root/.host/mail"
    setsid /usr/bin/python3 -c 'import sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult
Controller(Mailbox(sys.argv[1]), hostname="127.0.0.1", port=25, auth_require_tls=False,
           authenticator=lambda *a: AuthResult(success=True)).start()
while True: time.sleep(3600)' "$root/.host/mail/Maildir" </dev/null >>"$root/.host/mail/server.log" 2>&1 &
    echo $! > "$root/.host/mail/server.pid"
    for i in $(seq 1 30); do listening 25 && break; sleep 1; done
fi

# The registry's stand-in the exchange calls (web.config's Web.QueryInterface.Reference, 127.0.0.1:8090), unless one
# already answers: stubs/CommunityServices/QueryInterface served the same way as "queryinterface"; it ends with the last site.
qi=$root/stubs/CommunityServices/QueryInterface
if [ "$APP" != "$qi" ] && ! listening 8090; then
    NAME=queryinterface APP=$qi PORT=8090 NOBUILD=1 "$root/host/start.sh"
fi

sed -e "s|@STATE@|$state|g" -e "s|@APP@|$APP|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGIPORT@|$FCGIPORT|g" \
    "$root/host/nginx.conf" > "$state/nginx.conf"
export MONO_IOMAP=all
# Mono's polling file watcher: its default takes inotify instances, of the 128 a user has on the machine; with several
# sites side by side, an application started while they were spent answered its first request with 500.
export MONO_MANAGED_WATCHER=1
# setsid: the server gets a process group of its own, which stop.sh ends as a whole.
setsid fastcgi-mono-server4 /applications=/:"$APP" /socket=tcp:127.0.0.1:"$FCGIPORT" \
    /printlog=false </dev/null >"$state/fastcgi.log" 2>&1 &
echo $! > "$state/fastcgi.pid"
nginx -p "$state" -c "$state/nginx.conf"
for i in $(seq 1 60); do
    if listening "$FCGIPORT"; then
        echo "serving $APP on http://127.0.0.1:$PORT/"
        exit 0
    fi
    sleep 1
done
echo "fastcgi-mono-server4 did not start; see $state/fastcgi.log" >&2
exit 1
