#!/usr/bin/env bash
# The start: builds, starts the game server stand-in on 127.0.0.1 (a free port), runs the game
# (host/LottoHost.exe under mono) against it with the steps given, then stops the server.
#   ./start.sh [STEP...]   steps: wait:SECONDS tap:OBJECT_NAME type:OBJECT_NAME=TEXT screen
# Settings: LOTTO_DATA (the player's device folder, default ./PersistentData), LOTTO_SCREEN
# (WxH, default 1080x1920), LOTTO_FORCE_DRAW (a cheat code every blast mode draw plays, see the
# server stand-in's --force-draw).
set -euo pipefail
cd "$(dirname "$0")"

if [ $# -eq 0 ]; then
	set -- wait:0.3 screen wait:0.3 screen wait:0.3 screen wait:10 screen
fi

dotnet build Lotto.sln -nologo -v q

PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1]); s.close()')
SERVER_LOG=$(mktemp -t LottoServer.XXXXXX.log)
mono stubs/LottoServer/bin/Debug/net48/LottoServer.exe "$PORT" ${LOTTO_FORCE_DRAW:+--force-draw "$LOTTO_FORCE_DRAW"} >"$SERVER_LOG" 2>&1 &
SERVER_PID=$!
trap 'kill "$SERVER_PID" 2>/dev/null || true; wait "$SERVER_PID" 2>/dev/null || true; echo "server log: $SERVER_LOG"' EXIT

for _ in $(seq 1 100); do
	grep -q "listening" "$SERVER_LOG" && break
	kill -0 "$SERVER_PID" 2>/dev/null || { cat "$SERVER_LOG"; exit 1; }
	sleep 0.1
done

mono host/bin/Debug/net48/LottoHost.exe --server "http://127.0.0.1:$PORT/" \
	--data "${LOTTO_DATA:-$PWD/PersistentData}" --screen "${LOTTO_SCREEN:-1080x1920}" "$@"
