#!/usr/bin/env bash
# Stand-in printer: starts CUPS if it is not running and adds one cups-pdf queue with two trays: its
# PPD, written to a temporary file, is cups-pdf's installed CUPS-PDF_opt.ppd followed by an InputSlot
# option with Tray 1 and Tray 2. Each job printed to it lands as a PDF file in
# cups-pdf's output folder (Out in /etc/cups/cups-pdf.conf, ~/PDF by default).
# Needs the Debian packages cups, printer-driver-cups-pdf and ghostscript; run as root.
set -euo pipefail
queue="${1:-FenbeTec-PDF}"
# A cupsd that is still shutting down (say, one a stopped session left) is waited for, then replaced.
running() { [ "$(LC_ALL=C lpstat -r 2>&1)" = "scheduler is running" ]; }
for i in $(seq 100); do
  running && break
  pgrep -x cupsd >/dev/null || cupsd || true
  sleep 0.2
done
running || { tail -5 /var/log/cups/error_log; exit 1; }
ppd="$(mktemp --suffix=.ppd)"
trap 'rm -f "$ppd"' EXIT
cat /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd - >"$ppd" <<'PPD'
*OpenUI *InputSlot/Media Source: PickOne
*OrderDependency: 100 AnySetup *InputSlot
*DefaultInputSlot: Tray1
*InputSlot Tray1/Tray 1: "<</MediaPosition 0>>setpagedevice"
*InputSlot Tray2/Tray 2: "<</MediaPosition 1>>setpagedevice"
*CloseUI: *InputSlot
PPD
lpadmin -p "$queue" -E -v cups-pdf:/ -P "$ppd"
lpstat -p "$queue"
