#!/bin/bash
# Stand-in launcher of the SelroRex client (the product's installer put the client beside its configuration on
# Windows): builds if needed, starts the stand-in server (stubs/server) on 127.0.0.1:8731 with its state under
# run/server, sets up the Windows stand-in (stubs/win32: device list and Mono registry), writes the run
# configuration calnelio.config.dat beside the client with the config's URLs at the server, and runs
# `mono SelroRex.Client.exe [args]` (e.g. `updated`); the server it started is stopped when the client exits.
# Usage: bash stubs/run-client.sh [client arguments]   (headless: xvfb-run -a bash stubs/run-client.sh)
cd "$(dirname "$0")/.."
root=$PWD
port=8731
url="http://127.0.0.1:$port"
bin=SelroRex/Client/bin/Debug/net48
exe=$bin/SelroRex.Client.exe

# build the Windows stand-in and the programs when a source is newer than the client
if [ ! -f stubs/win32/libwin32stub.so ] || [ stubs/win32/win32stub.c -nt stubs/win32/libwin32stub.so ]; then
    bash stubs/win32/build.sh || exit 1
fi
if [ ! -f "$exe" ] || [ -n "$(find SelroRex SyteVia stubs Library -newer "$exe" \( -name '*.cs' -o -name '*.resx' -o -name '*.config' -o -name '*.so' -o -name '*.csproj' -o -name '*.png' -o -name '*.ico' \) -not -path '*/obj/*' -not -path '*/bin/*' | head -1)" ]; then
    mkdir -p run
    for project in SelroRex/Client/SelroRex.Client.csproj stubs/*/*.csproj; do
        dotnet build "$project" -nologo -v q > run/build.log || { cat run/build.log; exit 1; }
    done
fi

# the stand-in server, unless one already answers on the port (a second start of the client)
mkdir -p run/server
server=
if ! (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    mono stubs/server/bin/Debug/net48/SelroRex.StubServer.exe $port run/server > run/server.log 2>&1 &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    trap exit INT TERM HUP
    for i in $(seq 50); do grep -q "listening on" run/server.log && break; sleep 0.2; done
fi

# the Windows stand-in: the device list and the registry folder (the client only reads HKEY_LOCAL_MACHINE)
export MONO_REGISTRY_PATH="$root/stubs/win32/registry"
export SELROREX_DEVICE_LIST="$root/stubs/win32/devices.txt"

# the run configuration (CALNELIOConfig reads calnelio.config.dat beside the exe)
cat > "$bin/calnelio.config.dat" <<EOF
<?xml version="1.0" encoding="utf-8"?>
<config>
  <distributorName>SelroRex</distributorName>
  <productName>SelroRex</productName>
  <distributorURL>$url/</distributorURL>
  <publisherName>SelroRex</publisherName>
  <productDownloadURL>$url/downloadselrorex.aspx</productDownloadURL>
  <supportEmail>support@selrorex.com</supportEmail>
  <helpFileName>SelroRex</helpFileName>
  <processName>SelroRex.Client</processName>
  <manifestURL>$url/SelroRex/SmartClient/manifest.xml</manifestURL>
  <manifestApplicationID>{00000000-0000-0000-0000-000000000000}</manifestApplicationID>
  <licenseFileName>calnelio.lic</licenseFileName>
  <apiKey>YOUR_API_KEY</apiKey>
  <trackingQS>?whitelabel=selrorex&amp;utm_source=ddloc&amp;utm_medium=en-US&amp;utm_campaign=ddtracking</trackingQS>
  <scanDelay>0</scanDelay>
  <driverLandingPageUrl>$url/driver.aspx?d={0}</driverLandingPageUrl>
  <advertiserUrl>$url/advertiser.aspx</advertiserUrl>
  <premiumUpgradeUrl>$url/premiumUpgrade.aspx</premiumUpgradeUrl>
</config>
EOF

mono "$exe" "$@"
