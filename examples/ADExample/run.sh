#!/usr/bin/env bash
# Runs the ADOperations example: starts the OpenLDAP stand-in at the address App.config names, runs the example under Mono, stops the server.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ADExample.csproj -nologo -v q > /dev/null
EXE=bin/Debug/net48/ADExample.exe
ADDR=$(sed -n 's|.*key="LDAP_PROTOCOL" value="LDAP://\([^/"]*\)/*".*|\1|p' "$EXE.config")
RUN=$(mktemp -d)
trap 'ldap/slapd.sh stop "$RUN"; rm -rf "$RUN"' EXIT
ldap/slapd.sh start "$RUN" "${ADDR%:*}" "${ADDR##*:}"
mono "$EXE" "CN=Administrator,OU=Staff,DC=example,DC=test" "Admin-Pass1" "OU=Mailboxes,DC=example,DC=test" jsmith
