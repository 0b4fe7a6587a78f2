#!/usr/bin/env bash
# The start: builds, runs the game's server stand-in in the background, then the host, which reads the
# player's input from the file named as the first argument, else from standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build host/Host.csproj -nologo -v q -o .run/host >&2
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -o .run/server >&2
port=${GAME_SERVER_PORT:-8470}
dotnet .run/server/GameServer.dll "$port" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.1; done
GAME_SERVER_PORT=$port dotnet .run/host/Host.dll "$@"
