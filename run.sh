#!/usr/bin/env bash
# Starts the program: the printer, the SQL Server stand-in, then Pos.exe under Mono (under Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Pos.slnx -v q -nologo
scripts/printer.sh
mkdir -p "$HOME/.pos-data"
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 "$HOME/.pos-data" &
SQL=$!
dotnet stubs/Services/bin/Debug/net10.0/Services.dll 7080 "$HOME/.pos-data/services.log" &
trap 'kill $SQL $! 2>/dev/null' EXIT
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono src/bin/Debug/Pos.exe; else xvfb-run -a mono src/bin/Debug/Pos.exe; fi
