#!/bin/bash
# Builds DownloadSetup and runs it as a user would, under Mono; needs a DISPLAY (Xvfb is started when there is none).
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$0" "$@"
cd "$(dirname "$0")/.."
dotnet build -c Release src -v q -nologo || exit 1
passed=0 failed=0
check() { if "${@:2}"; then passed=$((passed + 1)); echo "ok: $1"; else failed=$((failed + 1)); echo "FAILED: $1"; fi; }

check "self-test exits 0" mono src/bin/Release/net48/DownloadSetup.exe --self-test

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
