#!/usr/bin/env bash
# Starts the broker (scripts/broker.sh), then builds and starts the game server stand-in (stubs/GameServer)
# in the background: pid in /tmp/gameserver.pid, log in /tmp/gameserver.log, data in .gamedata/gameserver/.
# Usage: scripts/gameserver.sh [port]   (default $GAMESERVER_PORT or 8088). The encoding key is List_Top's JsonKey
# from src/Data/List_Top.json unless GAMESERVER_KEY is set.
set -eu
# The servers outlive this script: they get no descriptor beyond the standard three (a caller's lock held on
# one would stay held while they run).
for fd in $(ls /proc/$$/fd); do [ "$fd" -gt 2 ] && [ "$fd" -lt 255 ] && eval "exec $fd>&-"; done 2>/dev/null || true
cd "$(dirname "$0")/.."
./scripts/broker.sh
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -o stubs/GameServer/bin/out >/dev/null
if [ -f /tmp/gameserver.pid ] && kill -0 "$(cat /tmp/gameserver.pid)" 2>/dev/null; then
  kill "$(cat /tmp/gameserver.pid)"; sleep 1
fi
PORT="${1:-${GAMESERVER_PORT:-8088}}"
export GAMESERVER_KEY="${GAMESERVER_KEY-$(sed -n 's/.*"JsonKey" *: *"\([^"]*\)".*/\1/p' src/Data/List_Top.json 2>/dev/null)}"
GAMESERVER_DATA="${GAMESERVER_DATA:-$PWD/.gamedata/gameserver}" \
  nohup dotnet stubs/GameServer/bin/out/GameServer.dll "$PORT" >/tmp/gameserver.log 2>&1 &
echo $! >/tmp/gameserver.pid
for i in $(seq 1 30); do
  curl -s -o /dev/null "http://127.0.0.1:$PORT/" && exit 0
  sleep 1
done
echo "game server did not start; see /tmp/gameserver.log" >&2
exit 1
