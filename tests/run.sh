#!/bin/bash
# Builds DownloadSetup and runs it as a user would, under Mono, against the stand-in release server
# (stubs/setup.sh); needs a DISPLAY (Xvfb is started when there is none).
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$0" "$@"
cd "$(dirname "$0")/.."
dotnet build -c Release src -v q -nologo >/dev/null || exit 1
PART_SIZE=2048 TIMEOUT=120
source stubs/setup.sh
cp -r "$RELEASE" "$WORK/published"
passed=0 failed=0
check() { if "${@:2}"; then passed=$((passed + 1)); echo "ok: $1"; else failed=$((failed + 1)); echo "FAILED: $1"; fi; cp "$WORK"/published/* "$RELEASE/"; }
within() { for i in $(seq 300); do "$@" && return 0; sleep 0.2; done; return 1; }
click() { window=$(timeout 60 xdotool search --sync --onlyvisible --name "Setup$" | head -1) && sleep 1 && xdotool mousemove --window "$window" "$1" "$2" click 1; }
flip() { python3 -c 'import sys; f = open(sys.argv[1], "r+b"); b = f.read(1); f.seek(0); f.write(bytes([b[0] ^ 255]))' "$1"; }
verify() { rm -f "$1/verification-result.txt"; downloadsetup --verify-download "$1"; [ $? = "$2" ] && grep -q "$3" "$1/verification-result.txt"; }
installed="$SANDBOX/.local/share/Programs/velviRix Business Solution/velviRix Business Solution.exe"

check "self-test exits 0" mono src/bin/Release/net48/DownloadSetup.exe --self-test

verifies() { verify "$WORK/verified" 0 ^Passed && cmp -s "$WORK/verified/AppPayload.exe" "$PAYLOAD" && [ ! -e "$SANDBOX/.local/share/Programs" ]; }
check "verify downloads and checks the release without installing" verifies

cancels() { downloadsetup & click 166 355 && wait $! && [ ! -e "$SANDBOX/.local/share/velviRix Business Solution" ]; }
check "Cancel with nothing running closes the window" cancels
stalled() { kill -STOP $SERVER; downloadsetup --verify-download "$WORK/stalled" & pid=$!; click 166 355; wait $pid; code=$?; kill -CONT $SERVER; [ $code = 2 ]; }
check "Cancel ends a run whose server does not answer" stalled

installs() {
  downloadsetup >"$WORK/app.out" & pid=$!
  # Open App takes Install Now's place once the installer has exited, so it is clicked until the window closes.
  click 362 355 && within test -f "$installed" && within eval 'click 362 355; sleep 1; ! kill -0 $pid 2>/dev/null' && wait $pid &&
    within grep -q "velviRix Business Solution started" "$WORK/app.out"
}
check "Install Now installs the app and Open App starts it" installs

resumes() {
  rm "$RELEASE/part-001.bin" && verify "$WORK/verified" 0 ^Passed && cp "$WORK/published/part-001.bin" "$RELEASE/" &&
    flip "$WORK/verified/part-001.bin" && verify "$WORK/verified" 0 ^Passed && cmp -s "$WORK/verified/part-001.bin" "$RELEASE/part-001.bin"
}
check "a second run uses cached parts and fetches a changed one again" resumes

check "a changed part on the server fails" eval 'flip "$RELEASE/part-001.bin" && verify "$WORK/bad-part" 1 "A download part failed its security check"'
check "a changed manifest fails" eval 'flip "$RELEASE/manifest.json" && verify "$WORK/bad-manifest" 1 "Download information failed its security check"'

interrupted() {
  tries=$(grep -c part-002 "$WORK/server.log"); truncate -s -100 "$RELEASE/part-002.bin" &&
    verify "$WORK/short" 1 "Download was interrupted." && [ $(($(grep -c part-002 "$WORK/server.log") - tries)) = 3 ]
}
check "a short part is retried three times, then fails" interrupted

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
