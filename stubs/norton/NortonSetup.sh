#!/bin/sh
# Stand-in for the Norton PC Checkup setup program that "InstallNorton INSTALL" starts: registers the product
# as its installer does, with the uninstall key in the machine registry (Mono's HKLM folder: $MONO_REGISTRY_PATH;
# the 32-bit installer on a 64-bit system writes under Wow6432Node), naming NortonUninstall.sh as UninstallString.
key="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/wow6432node/microsoft/windows/currentversion/uninstall/norton pc checkup_is1"
mkdir -p "$key"
printf '<values>\n<value name="UninstallString"\ntype="string">%s</value>\n</values>\n' "$(cd "$(dirname "$0")" && pwd)/NortonUninstall.sh" > "$key/values.xml"
