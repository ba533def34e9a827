# Sourced by stubs/start.sh and tests/run.sh: builds the stand-in installer, publishes it with the
# stand-in server (stopped when the shell exits), builds src/ for that release in a temp copy (the
# checkout is not changed) and makes a sandbox HOME that trusts the server's certificate.
# PART_SIZE, if set, is the release's part size. Sets RELEASE (the server's folder), PAYLOAD, SANDBOX
# and the function downloadsetup, which runs that DownloadSetup.exe under Mono with the sandbox HOME
# (for at most TIMEOUT seconds, if set).
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
WORK=$(mktemp -d)
trap 'kill $SERVER 2>/dev/null; rm -rf "$WORK"' EXIT
dotnet build -c Release "$ROOT/stubs/AppPayload" -v q -nologo >"$WORK/build.log" || { cat "$WORK/build.log"; exit 1; }
PAYLOAD=$ROOT/stubs/AppPayload/bin/Release/net48/AppPayload.exe
RELEASE=$WORK/release
PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
python3 "$ROOT/stubs/download-server.py" "$PAYLOAD" "$RELEASE" "$PORT" $PART_SIZE 2>"$WORK/server.log" &
SERVER=$!
until [ -f "$RELEASE/ReleaseInfo.cs" ]; do kill -0 $SERVER 2>/dev/null || { cat "$WORK/server.log"; exit 1; }; sleep 0.2; done
mkdir "$WORK/src"
cp "$ROOT"/src/*.* "$WORK/src/"
cp "$RELEASE/ReleaseInfo.cs" "$WORK/src/"
dotnet build -c Release "$WORK/src" -v q -nologo >"$WORK/build.log" || { cat "$WORK/build.log"; exit 1; }
SANDBOX=$WORK/home
mkdir "$SANDBOX"
HOME=$SANDBOX cert-sync --user "$RELEASE/localhost.crt" >/dev/null
downloadsetup() { HOME=$SANDBOX ${TIMEOUT:+timeout $TIMEOUT} mono "$WORK/src/bin/Release/net48/DownloadSetup.exe" "$@"; }
