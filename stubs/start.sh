#!/usr/bin/env bash
# Starts the stand-in server (stubs/server.py) on 127.0.0.1:$PORT (default 8808), runs the
# program with the given form name (FormGatherXS or Form2; none starts the fund panel) in the
# current folder, pointed at the stand-in, and stops the server when the program ends.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8808}
python3 "$root/stubs/server.py" "$port" &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
FUND_URL="http://127.0.0.1:$port/v1/fund?code=" NOVEL_URL="http://127.0.0.1:$port/" \
  mono "$root/src/bin/Debug/net48/WindowsFormsApplication1.exe" "$@"
