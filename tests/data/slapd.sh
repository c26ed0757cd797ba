#!/usr/bin/env bash
# Starts Debian's slapd on ldap://127.0.0.1:3389/ as the stand-in domain controller of the LDAP tests,
# with the directory of directory.ldif (dc=zalrimex,dc=test). "slapd.sh stop" stops it.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
RUN=/tmp/zalrimex-slapd
[ -f "$RUN/slapd.pid" ] && kill "$(cat "$RUN/slapd.pid")" 2>/dev/null && sleep 1 || true
[ "${1:-}" = stop ] && exit 0
rm -rf "$RUN" && mkdir -p "$RUN/db"
cat >"$RUN/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $RUN/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=zalrimex,dc=test"
rootdn "cn=admin,dc=zalrimex,dc=test"
directory $RUN/db
access to attrs=userPassword by anonymous auth by * none
access to * by * read
CONF
slapadd -f "$RUN/slapd.conf" -l "$HERE/directory.ldif" >/dev/null 2>&1
slapd -f "$RUN/slapd.conf" -h ldap://127.0.0.1:3389/
for i in $(seq 1 20); do
    ldapsearch -x -H ldap://127.0.0.1:3389/ -b dc=zalrimex,dc=test uid=ana >/dev/null 2>&1 && exit 0
    sleep 0.5
done
echo "slapd did not start" >&2; exit 1
