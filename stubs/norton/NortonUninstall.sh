#!/bin/sh
# Stand-in for the Norton PC Checkup uninstaller (the UninstallString NortonSetup.sh registers, which
# "InstallNorton UNINSTALL" runs): removes the product's uninstall key from the machine registry.
rm -rf "${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/wow6432node/microsoft/windows/currentversion/uninstall/norton pc checkup_is1"
