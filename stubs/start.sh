#!/usr/bin/env bash
# Startet den Launcher mit allen Stand-ins (ersetzt im Testbetrieb PHP-API/Download-Server, Minecraft-Server,
# Discord-Client, Minecraft-Client und Windows-Explorer):  bash stubs/start.sh [--ohne-launcher]
#   --ohne-launcher  nur bauen und die Stand-ins starten, bis Strg+C (z. B. für Tests mit curl)
# Logs und PIDs der Stand-ins liegen in .run/ (im Repo-Wurzelordner, nicht eingecheckt).
set -euo pipefail

root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
cd "$root"
run="$root/.run"
config="$root/stubs/Server/server.json"
server_exe="$root/stubs/Server/bin/Debug/net48/QuameTro.Stubs.Server.exe"
launcher_exe="$root/src/QuameTro.Launcher/bin/Debug/net48/QuameTro.Launcher.exe"
with_launcher=1
case "${1:-}" in
    --ohne-launcher|--no-launcher) with_launcher=0 ;;
    "") ;;
    *) echo "Aufruf: bash stubs/start.sh [--ohne-launcher]" >&2; exit 2 ;;
esac

# DiscordRichPresence sucht den Socket in XDG_RUNTIME_DIR, TMPDIR, TMP, TEMP und sonst in "/temp" (nicht /tmp!).
# Mit gesetztem TMPDIR finden Launcher und Discord-Stand-in denselben Socket.
export TMPDIR="${TMPDIR:-/tmp}"

# ------------------------------------------------------------------ bauen
echo "== Baue Launcher, Stand-in-Server und Minecraft-Stand-in"
if [ "$with_launcher" = 1 ]; then
    dotnet build src/QuameTro.Launcher/QuameTro.Launcher.csproj -c Debug
fi
dotnet build stubs/Server/Server.csproj
bash stubs/minecraft/build.sh
mkdir -p "$run"

# kernel32-Stand-in (RAM-Abfrage der Seiten) bauen und Mono per eigener Konfiguration darauf verweisen
cc -shared -fPIC -o "$run/libkernel32-stand-in.so" stubs/kernel32/kernel32.c
sed 's|<dllmap dll="i:kernel32.dll">|&\n\t\t<dllentry dll="'"$run"'/libkernel32-stand-in.so" name="GetPhysicallyInstalledSystemMemory" target="GetPhysicallyInstalledSystemMemory"/>|' \
    /etc/mono/config >"$run/mono-config"
export MONO_CONFIG="$run/mono-config"

# ------------------------------------------------------------------ Stand-ins starten / stoppen

# Läuft noch ein Stand-in aus einem früheren Aufruf (PID-Datei), wird nur dieser Prozess beendet.
stop_standin() {
    local pidfile="$run/$1.pid" pid
    [ -f "$pidfile" ] || return 0
    pid=$(cat "$pidfile")
    if kill -0 "$pid" 2>/dev/null && grep -q "QuameTro.Stubs.Server.exe" "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid" 2>/dev/null || true
        for _ in 1 2 3 4 5 6 7 8 9 10; do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    fi
    rm -f "$pidfile"
}

discord_socket=$(python3 - "$config" <<'PY'
import json, os, sys
pipe = json.load(open(sys.argv[1], encoding="utf-8-sig")).get("DiscordPipe")
if pipe:
    print(os.path.normpath(os.path.join(os.path.dirname(os.path.abspath(sys.argv[1])), pipe)))
else:
    for name in ("XDG_RUNTIME_DIR", "TMPDIR", "TMP", "TEMP"):
        if os.environ.get(name):
            print(os.path.join(os.environ[name], "discord-ipc-0")); break
    else:
        print("/tmp/discord-ipc-0")
PY
)

cleanup() {
    trap - EXIT INT TERM
    echo
    echo "== Stoppe Stand-ins"
    for mode in api minecraft discord; do stop_standin "$mode"; done
    rm -f "$discord_socket" # Mono räumt den Socket bei SIGTERM nicht selbst weg
}

for mode in api minecraft discord; do stop_standin "$mode"; done
trap cleanup EXIT
trap 'exit 130' INT TERM

for mode in api minecraft discord; do
    mono "$server_exe" "$mode" "$config" >"$run/$mode.log" 2>&1 &
    echo $! >"$run/$mode.pid"
done

# Warten, bis jeder Stand-in seine Startzeile geschrieben hat (oder abgestürzt ist)
for mode in api minecraft discord; do
    for _ in $(seq 1 50); do
        grep -q -e "läuft auf" -e "lauscht auf" "$run/$mode.log" 2>/dev/null && break
        if ! kill -0 "$(cat "$run/$mode.pid")" 2>/dev/null; then
            echo "Stand-in '$mode' ist nicht gestartet:" >&2
            cat "$run/$mode.log" >&2
            exit 1
        fi
        sleep 0.2
    done
    echo "   $mode: $(head -n 1 "$run/$mode.log")"
done

# ------------------------------------------------------------------ Launcher-Einstellungen auf die Stand-ins zeigen lassen
# Mono: Environment.SpecialFolder.ApplicationData = $XDG_CONFIG_HOME bzw. ~/.config
settings="${XDG_CONFIG_HOME:-$HOME/.config}/QuameTro/settings.json"
python3 - "$config" "$settings" <<'PY'
import json, os, sys
config = json.load(open(sys.argv[1], encoding="utf-8-sig"))
path = sys.argv[2]
api, mc = config.get("ApiPort", 18080), config.get("MinecraftPort", 25565)
settings = {}
if os.path.exists(path):
    with open(path, encoding="utf-8-sig") as f:
        text = f.read().strip()
    settings = json.loads(text) if text else {}
settings.update({
    "ApiBaseUrl": f"http://127.0.0.1:{api}/api/",
    "ManifestUrl": f"http://127.0.0.1:{api}/manifest.json",
    "DownloadBaseUrl": f"http://127.0.0.1:{api}/files",
    "MinecraftServerIp": "127.0.0.1",
    "MinecraftServerPort": mc,
})
os.makedirs(os.path.dirname(path), exist_ok=True)
with open(path + ".tmp", "w", encoding="utf-8") as f:
    json.dump(settings, f, indent=2, ensure_ascii=False)
os.replace(path + ".tmp", path)
print(f"== Launcher-Einstellungen zeigen auf die Stand-ins: {path}")
PY

echo
echo "Nur den Minecraft-Stand-in stoppen (der Launcher zeigt dann OFFLINE):"
echo "   kill \$(cat $run/minecraft.pid)"
echo "Wieder starten:"
echo "   mono $server_exe minecraft $config >>$run/minecraft.log 2>&1 & echo \$! >$run/minecraft.pid"
echo "Logs: $run/api.log, $run/minecraft.log, $run/discord.log"
echo

# ------------------------------------------------------------------ Launcher starten
export PATH="$root/stubs/bin:$PATH" # explorer.exe-Stand-in
if [ "$with_launcher" = 0 ]; then
    echo "Stand-ins laufen, Beenden mit Strg+C."
    while :; do sleep 1; done
fi

echo "== Starte Launcher: $launcher_exe"
# Nach einem Selbst-Update startet der Launcher sich neu: auf den neuen Prozess warten
run_launcher='mono "$0"; while pgrep -f "^[^ ]*mono[^ ]* $0" >/dev/null; do sleep 1; done'
status=0
if [ -n "${DISPLAY:-}" ]; then
    bash -c "$run_launcher" "$launcher_exe" || status=$?
else
    xvfb-run -a -s "-screen 0 1400x900x24" bash -c "$run_launcher" "$launcher_exe" || status=$?
fi
exit "$status"
