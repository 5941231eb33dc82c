#!/bin/sh
# Stand-in for the FiveM client, for --fivem-exe: records the address it was handed in stubs/fivem-client.log.
echo "$(date '+%F %T') $*" >> "$(dirname "$0")/fivem-client.log"
