#!/usr/bin/env bash
# Starts ReplyCall under Mono. A first start copies the sample Setting.ini into the program folder.
set -u
cd "$(dirname "$0")"
dir="$HOME/.local/share/ReplyCall"
mkdir -p "$dir"
[ -f "$dir/Setting.ini" ] || cp ReplyCall/Setting.ini "$dir/Setting.ini"
export MONO_IOMAP=all
export FONTCONFIG_FILE="$PWD/stubs/fonts/fonts.conf"
exec mono ReplyCall/bin/Debug/net48/ReplyCall.exe "$@"
