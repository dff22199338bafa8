#!/usr/bin/env bash
# The start: builds, starts the game server stand-in on 127.0.0.1 (a free port), runs the game
# (host/LottoHost.exe under mono) against it with the steps given, then stops the server.
#   ./start.sh [STEP...]   steps: wait:SECONDS tap:OBJECT_NAME type:OBJECT_NAME=TEXT screen
# Settings: LOTTO_DATA (the player's device folder, default ./PersistentData), LOTTO_SCREEN
# (WxH, default 1080x1920), LOTTO_ACCOUNTS (the server's file of players with an account, default
# ./ServerAccounts.json), LOTTO_ACCOUNT (EMAIL:PASSWORD[:NAME], a registered account the server holds),
# LOTTO_HOSTS (hosts the game names, pointed at an address; by default the promo host at the server
# stand-in), LOTTO_ADS_PAID=1 (the ad networks pay the videos watched),
# LOTTO_FORCE_DRAW (a cheat code every blast mode draw plays, see the server stand-in's --force-draw),
# LOTTO_DRAW_MATCHES (how many of a lotto card's picks its draw matches, the server's --draw-matches).
set -euo pipefail
cd "$(dirname "$0")"

if [ $# -eq 0 ]; then
	set -- wait:0.3 screen wait:0.3 screen wait:0.3 screen wait:10 screen
fi

dotnet build Lotto.sln -nologo -v q

PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1]); s.close()')
SERVER_LOG=$(mktemp -t LottoServer.XXXXXX.log)
mono stubs/LottoServer/bin/Debug/net48/LottoServer.exe "$PORT" --accounts "${LOTTO_ACCOUNTS:-$PWD/ServerAccounts.json}" \
	${LOTTO_ACCOUNT:+--account "$LOTTO_ACCOUNT"} ${LOTTO_FORCE_DRAW:+--force-draw "$LOTTO_FORCE_DRAW"} \
	${LOTTO_DRAW_MATCHES:+--draw-matches "$LOTTO_DRAW_MATCHES"} >"$SERVER_LOG" 2>&1 &
SERVER_PID=$!
trap 'kill "$SERVER_PID" 2>/dev/null || true; wait "$SERVER_PID" 2>/dev/null || true; echo "server log: $SERVER_LOG"' EXIT

for _ in $(seq 1 100); do
	grep -q "listening" "$SERVER_LOG" && break
	kill -0 "$SERVER_PID" 2>/dev/null || { cat "$SERVER_LOG"; exit 1; }
	sleep 0.1
done

export LOTTO_HOSTS="${LOTTO_HOSTS:-promo-service.example=127.0.0.1:$PORT}"
if [ "${LOTTO_ADS_PAID:-0}" = 1 ]; then
	export LOTTO_AD_CALLBACK_URL="http://127.0.0.1:$PORT/adnetwork/callback"
fi
mono host/bin/Debug/net48/LottoHost.exe --server "http://127.0.0.1:$PORT/" \
	--data "${LOTTO_DATA:-$PWD/PersistentData}" --screen "${LOTTO_SCREEN:-1080x1920}" "$@"
