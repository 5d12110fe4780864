#!/usr/bin/env bash
# Starts the program: the GameServer stand-in on 127.0.0.1 (HTTP 8701, game protocol 8702, the example
# scenario, or the file that SCENARIO names) and the Player, which reads a player's commands on standard input (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p Temp
dotnet build Game.sln -v q -nologo >/dev/null
bin=bin/Debug/net10.0
tail -f /dev/null | dotnet stubs/GameServer/$bin/GameServer.dll --root stubs/GameServer/www --http 8701 \
    --tcp 8702 --scenario "${SCENARIO:-stubs/GameServer/example.scenario}" > Temp/server.log 2>&1 &
trap 'kill %1 2>/dev/null || true' EXIT
sleep 1
dotnet stubs/Player/$bin/Player.dll --assets Assets --persistent Temp/persistent "$@"
