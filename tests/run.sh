#!/bin/bash
# The README's test command: installs what is missing (Mono, Xvfb, PostgreSQL from Debian's packages), creates the
# database from db/, builds everything and runs the tests under a display.
set -e
cd "$(dirname "$0")/.."
need=""
command -v mono >/dev/null || need="$need mono-devel"
command -v Xvfb >/dev/null || need="$need xvfb"
command -v pg_ctlcluster >/dev/null || need="$need postgresql"
if [ -n "$need" ]; then apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need; fi
bash db/setup.sh --fresh
dotnet build ChangeManagement.sln
if [ -z "$DISPLAY" ]; then
  Xvfb :91 -screen 0 1280x1024x24 >/dev/null 2>&1 & XPID=$!
  trap 'kill $XPID 2>/dev/null || true' EXIT
  export DISPLAY=:91
fi
export MONO_IOMAP=all
dotnet test tests/ChangeManagement.Tests.csproj --no-build
