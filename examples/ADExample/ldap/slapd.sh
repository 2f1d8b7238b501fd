#!/usr/bin/env bash
# Starts or stops the OpenLDAP server that stands in for the domain controller of ADOperations (TORTEZA.ADExchangeManager).
#   slapd.sh start <run dir> <host> <port>   loads data.ldif into a new database under <run dir>, serves it on ldap://<host>:<port>
#   slapd.sh stop <run dir>                  stops the server started in <run dir>
set -euo pipefail
LDAP="$(cd "$(dirname "$0")" && pwd)"
case "${1:-}" in
start)
  RUN="$2"; HOST="$3"; PORT="$4"
  mkdir -p "$RUN/db"
  sed -e "s|@LDAP@|$LDAP|g" -e "s|@RUN@|$RUN|g" "$LDAP/slapd.conf.in" > "$RUN/slapd.conf"
  slapadd -q -f "$RUN/slapd.conf" -l "$LDAP/data.ldif"
  # -d keeps slapd in the foreground: it is this script's child, not a system service.
  slapd -d 0 -f "$RUN/slapd.conf" -h "ldap://$HOST:$PORT/" > "$RUN/slapd.log" 2>&1 &
  echo $! > "$RUN/slapd.proc"
  for _ in $(seq 50); do
    ldapsearch -x -LLL -H "ldap://$HOST:$PORT/" -s base -b "" defaultNamingContext > /dev/null 2>&1 && exit 0
    sleep 0.2
  done
  echo "slapd did not start:" >&2; cat "$RUN/slapd.log" >&2; exit 1 ;;
stop)
  RUN="$2"
  if [ -f "$RUN/slapd.proc" ]; then
    kill "$(cat "$RUN/slapd.proc")" 2>/dev/null || true
    for _ in $(seq 50); do kill -0 "$(cat "$RUN/slapd.proc")" 2>/dev/null || break; sleep 0.1; done
    rm -f "$RUN/slapd.proc"
  fi ;;
*) echo "usage: $0 start <run dir> <host> <port> | stop <run dir>" >&2; exit 2 ;;
esac
