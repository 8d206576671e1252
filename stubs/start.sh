#!/usr/bin/env bash
# The start command: builds, starts the log API stand-in on 127.0.0.1 and runs the app on the
# phone stand-in, pointed at the stand-in through HTTP_PROXY. Settings: DOAA_PORT (5080 by
# default), DOAA_DATA and DOAA_THEME (see README.md).
set -e
cd "$(dirname "$0")/.."
build=$(dotnet build Doaa.slnx -v quiet -nologo 2>&1) || { echo "$build" >&2; exit 1; }
port="${DOAA_PORT:-5080}"
dotnet stubs/LogApi/bin/Debug/net10.0/Doaa.LogApi.dll --urls "http://127.0.0.1:$port" &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 50); do
    (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.2
done
HTTP_PROXY="http://127.0.0.1:$port" dotnet stubs/Phone/bin/Debug/net10.0/Doaa.Phone.dll
