#!/usr/bin/env bash
# Starts the program against the local stand-ins of stubs/: the laboratory database on port 14330
# and the gateway (token proxy, national gateway, update server, message file) on port 5080.
# Without a display it runs under xvfb-run.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build src >/dev/null
dotnet build stubs/LaboratorySqlServer >/dev/null
dotnet build stubs/ZenbetixGateway >/dev/null
bin=src/bin/Debug/net48

dotnet stubs/LaboratorySqlServer/bin/Debug/net10.0/LaboratorySqlServer.dll 14330 "<sql-password>" &
laboratory=$!
dotnet stubs/ZenbetixGateway/bin/Debug/net10.0/ZenbetixGateway.dll --urls http://127.0.0.1:5080 \
    --proxy-username "<proxy-username>" --proxy-password "<proxy-password>" \
    --oauth-basic Y2xpZW50OnNlY3JldA== --oauth-username ministry-user --oauth-password ministry-pass \
    --update-version "${UPDATE_VERSION:-2.1.0}" --update-zip-url http://127.0.0.1:5080/update.zip \
    --message "${MESSAGE:-}" &
gateway=$!
trap 'kill $laboratory $gateway' EXIT

# The data-link file and the service addresses point at this machine.
printf '[oledb]\r\n; Everything after this line is an OLE DB initstring\r\nProvider=SQLOLEDB.1;User ID=sa;Initial Catalog=Laboratory;Data Source=127.0.0.1,14330\r\n' > "$bin/Laboratory.udl"
sed -i -E 's#(key="(TokenProxyBaseUrl|DirectGatewayBaseUrl)" value=")[^"]*#\1http://127.0.0.1:5080#;
    s#(key="UpdateUrl" value=")[^"]*#\1http://127.0.0.1:5080/update.xml#;
    s#(key="MessageUrl" value=")[^"]*#\1http://127.0.0.1:5080/messageV2.txt#' "$bin/Zenbetix.exe.config"
sleep 3

if [ -n "${DISPLAY:-}" ]; then mono "$bin/Zenbetix.exe"; else xvfb-run -a mono "$bin/Zenbetix.exe"; fi
