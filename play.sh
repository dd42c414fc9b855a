#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1 and the game, which then reads commands on standard input.
# ./play.sh          the shipped demo
# ./play.sh --full   the full game against the server stand-in
set -e
cd "$(dirname "$0")"
port=${GAME_PORT:-5080}
dotnet build Game.sln -nologo -v q >/dev/null
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" </dev/null >/dev/null &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet play/bin/Debug/net10.0/Play.dll --server "http://127.0.0.1:$port/economic/" "$@"
