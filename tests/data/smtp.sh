#!/usr/bin/env bash
# Starts Debian's python3-aiosmtpd on 127.0.0.1:2525 (the SMTP server Web.config names) as the stand-in mail
# server of the e-mail tests; it keeps each mail in the Maildir /tmp/zalrimex-mail. "smtp.sh stop" stops it.
set -euo pipefail
PID=/tmp/zalrimex-smtp.pid
[ -f "$PID" ] && kill "$(cat "$PID")" 2>/dev/null && sleep 1 || true
rm -f "$PID"
[ "${1:-}" = stop ] && exit 0
rm -rf /tmp/zalrimex-mail
nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /tmp/zalrimex-mail >/tmp/zalrimex-smtp.log 2>&1 &
echo $! >"$PID"
for i in $(seq 1 20); do
    (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && exit 0
    sleep 0.5
done
echo "the SMTP stand-in did not start" >&2; exit 1
