#!/usr/bin/env bash
# Starts the stand-ins for outside services on 127.0.0.1 (each only if its port does not answer yet) and waits for them:
# Elasticsearch ($ES_PORT, 9200), catalogue API ($CATALOGUE_PORT, 5080), site-verify ($SITEVERIFY_PORT, 5081),
# third-party sign-in ($THIRDPARTY_PORT, 5082) and a mail server ($SMTP_PORT, 2525; Debian's python3-aiosmtpd,
# mails stored as Maildir in $MAIL_DIR, /tmp/belrivel-mail). Pids and logs: $STUB_RUN (/tmp/belrivel-stubs).
set -e
cd "$(dirname "$0")"
RUN=${STUB_RUN:-/tmp/belrivel-stubs}
MAIL_DIR=${MAIL_DIR:-/tmp/belrivel-mail}
mkdir -p "$RUN"

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start() { # name port command...
	local name=$1 port=$2; shift 2
	if answers "$port"; then echo "$name already answers on 127.0.0.1:$port"; return; fi
	setsid nohup "$@" >"$RUN/$name.log" 2>&1 < /dev/null &
	echo $! >"$RUN/$name.pid"
	for i in $(seq 1 50); do answers "$port" && break; sleep 0.2; done
	answers "$port" || { echo "$name did not start, see $RUN/$name.log" >&2; exit 1; }
	echo "$name ready on 127.0.0.1:$port (pid $(cat "$RUN/$name.pid"))"
}

start elasticsearch "${ES_PORT:-9200}" python3 elasticsearch/server.py "${ES_PORT:-9200}" elasticsearch/seed.ndjson
start catalogue "${CATALOGUE_PORT:-5080}" python3 catalogue/server.py "${CATALOGUE_PORT:-5080}" catalogue/data.json
start siteverify "${SITEVERIFY_PORT:-5081}" python3 siteverify/server.py "${SITEVERIFY_PORT:-5081}" "${SITEVERIFY_SECRET:-local-site-secret}"
start thirdparty "${THIRDPARTY_PORT:-5082}" python3 thirdparty/server.py "${THIRDPARTY_PORT:-5082}" thirdparty/users.json

# The mail server is Debian's aiosmtpd, which only the system python sees.
if ! /usr/bin/python3 -c "import aiosmtpd" 2>/dev/null; then
	apt-get install -y -qq python3-aiosmtpd >/dev/null 2>&1 || { apt-get update -qq && apt-get install -y -qq python3-aiosmtpd >/dev/null; }
fi
start smtp "${SMTP_PORT:-2525}" /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:${SMTP_PORT:-2525}" -c aiosmtpd.handlers.Mailbox "$MAIL_DIR"
