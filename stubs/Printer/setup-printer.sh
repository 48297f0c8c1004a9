#!/usr/bin/env bash
# Stand-in printer: starts CUPS if it is not running and adds one cups-pdf queue with two trays
# (CUPS-PDF-Trays.ppd beside this script). Each job printed to it lands as a PDF file in
# cups-pdf's output folder (Out in /etc/cups/cups-pdf.conf, ~/PDF by default).
# Needs the Debian packages cups, printer-driver-cups-pdf and ghostscript; run as root.
set -euo pipefail
queue="${1:-FenbeTec-PDF}"
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
lpadmin -p "$queue" -E -v cups-pdf:/ -P "$(dirname "$0")/CUPS-PDF-Trays.ppd"
lpstat -p "$queue"
