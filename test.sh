#!/usr/bin/env bash
# Builds the solution and runs every test project under Mono with xunit.runner.console.
# Tests that reach the database or the host start what they need through ./start.sh --services.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Ixnerix.sln -v q -nologo
[ -x ./start.sh ] && ./start.sh --services
runner=$(ls -d "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
dlls=()
for p in tests/*/*.csproj; do
  n=$(basename "$p" .csproj)
  grep -q "$n.csproj" Ixnerix.sln || continue
  dlls+=("$(dirname "$p")/bin/Debug/$n.dll")
done
out=$(mktemp -d)
rc=0
# One process per test assembly, its bin first on MONO_PATH: the bin's System.Data.Entity.dll (the DAL's build
# step adds the resources Mono's copy lacks) must win over the GAC's.
for d in "${dlls[@]}"; do
  MONO_PATH=$(dirname "$d") mono "$runner" "$d" -noappdomain -parallel none -xml "$out/$(basename "$d").xml" || rc=$?
done
python3 - "$out"/*.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = [x for f in sys.argv[1:] for x in ET.parse(f).getroot().findall('assembly')]
p = sum(int(x.get('passed')) for x in a); f = sum(int(x.get('failed')) + int(x.get('errors', 0)) for x in a)
s = sum(int(x.get('skipped')) for x in a)
print(f"{p} passed, {f} failed, {s} skipped")
PY
exit $rc
