#!/bin/sh
# Baut den Minecraft-Stand-in (net.minecraft.launchwrapper.Launch) und legt ihn als Bibliothek ins Stand-in-Modpack:
# stubs/modpack/libraries/net/minecraft/launchwrapper/1.12/launchwrapper-1.12.jar (gebaut, nicht eingecheckt).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
out="$here/../modpack/libraries/net/minecraft/launchwrapper/1.12/launchwrapper-1.12.jar"
classes=$(mktemp -d)
trap 'rm -rf "$classes"' EXIT
javac --release 8 -encoding UTF-8 -d "$classes" "$here/net/minecraft/launchwrapper/Launch.java"
mkdir -p "$(dirname "$out")"
rm -f "$out"
jar --create --file "$out" --main-class net.minecraft.launchwrapper.Launch -C "$classes" .
echo "Minecraft-Stand-in gebaut: $(cd "$(dirname "$out")" && pwd)/$(basename "$out")"
