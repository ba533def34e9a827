#!/bin/bash
# Starts DownloadSetup (with ARGS) against the stand-in release server and installer; needs a DISPLAY.
source "$(dirname "$0")/setup.sh"
downloadsetup "$@"
