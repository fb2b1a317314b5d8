#!/bin/sh
# Builds the browser and starts it under Mono: ./run.sh [FILE|URL ...]
set -e
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/src/EllaVex.csproj" -c Release -nologo -v q > /dev/null
PATH="$root/stubs/bin:$PATH"
export PATH
mkdir -p "$HOME/Favorites"
exec mono "$root/src/bin/Release/net48/EllaVex.exe" "$@"
