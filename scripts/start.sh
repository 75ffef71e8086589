#!/bin/bash
# Starts the add-on on the stand-in client with a local demo company (database SBODEMO, or the
# one named as first argument). The user's actions come on standard input, one a line.
set -e
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build -v q -nologo 002_BELVOZOGalmeVioSAPBusinessOneCom/ComSuite.csproj >/dev/null
DB="${1:-SBODEMO}"
MODE="SET SESSION sql_mode='ANSI_QUOTES,NO_BACKSLASH_ESCAPES'"
mariadb -h 127.0.0.1 -u sbo -psbo -e "CREATE DATABASE IF NOT EXISTS \`$DB\`"
mariadb -h 127.0.0.1 -u sbo -psbo --init-command="$MODE" "$DB" < stubs/SAPbobsCOM/ClientTables.sql
mariadb -h 127.0.0.1 -u sbo -psbo --init-command="$MODE" "$DB" < stubs/SAPbobsCOM/DemoData.sql
cd 002_BELVOZOGalmeVioSAPBusinessOneCom/bin/Debug/net48
mkdir -p tickets
python3 ../../../../stubs/LicenseServer/license_server.py 8471 >/dev/null 2>&1 &
LICENSE_SERVER=$!
python3 ../../../../stubs/TicketService/ticket_service.py 8472 tickets >/dev/null 2>&1 &
TICKET_SERVICE=$!
export COMSUITE_TICKET_SERVICE_1=http://127.0.0.1:8472/srv1/ticketservice/client/soap/v1
export COMSUITE_TICKET_SERVICE_2=http://127.0.0.1:8472/srv2/ticketservice/client/soap/v1
trap 'kill $LICENSE_SERVER $TICKET_SERVICE 2>/dev/null' EXIT
MONO_IOMAP=all xvfb-run -a mono ComSuite.exe "Server=127.0.0.1;Database=$DB;User ID=sbo;Password=sbo"
