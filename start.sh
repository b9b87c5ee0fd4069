#!/bin/bash
# Starts the main program (046 Galtarix.Eclipse.exe with the 047 main window) under Mono.
# The first run puts in place what the Windows installer leaves (Galtarix.Eclipse.CommonApplication/install/): the app
# data folder with App.AppProfile (Mono's CommonApplicationData is /usr/share, so that run needs root),
# the licence registry key (the installer's LicenseCheck step) and the configuration store's values.
set -e
root="$(cd "$(dirname "$0")" && pwd)"
install="$root/Galtarix.Eclipse.CommonApplication/install"
appdata="/usr/share/Galtarix/Galtarix Express 3.3"
store="${ZALNONO_STORE:-$HOME/.zalnono-store}"
export MONO_IOMAP=all temp="${temp:-/tmp}"
cd "$root/bin"
if [ ! -f "$appdata/App.AppProfile" ]; then
	mkdir -p "$appdata" && cp "$install/App.AppProfile" "$appdata/" || { echo "$0: cannot write $appdata; run the first start as root" >&2; exit 1; }
	mono LicenseCheck.exe /g 387A05CE-7EA9-4378-84A3-A77B5FA40C30 /k Express
fi
# One value a line: category, name, value (tab-separated); @ROOT@ is this folder (bin/ holds VrsServer.exe).
while IFS=$'\t' read -r category name value; do
	grep -qiF "$category"$'\t'"$name"$'\t' "$store" 2>/dev/null || printf '%s\t%s\t%s\n' "$category" "$name" "${value//@ROOT@/$root}" >> "$store"
done < "$install/zalnono-store.txt"
exec mono Galtarix.Eclipse.exe "$@"
