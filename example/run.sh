#!/bin/bash
# The README's start command: starts the example host under a display (Xvfb where there is none) with the entry to
# call, e.g.  bash example/run.sh CRWorkspace   or   bash example/run.sh CChangeManagement.ReviseDocument 12 true
set -e
cd "$(dirname "$0")/.."
need=""
command -v mono >/dev/null || need="$need mono-devel"
command -v Xvfb >/dev/null || need="$need xvfb"
command -v pg_ctlcluster >/dev/null || need="$need postgresql"
if [ -n "$need" ]; then apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need; fi
bash db/setup.sh
dotnet build example/Example.csproj
if [ -z "$DISPLAY" ]; then
  Xvfb :92 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:92
fi
export MONO_IOMAP=all
exec mono example/bin/Debug/net48/Example.exe "$@"
