#!/usr/bin/env bash
# Starts CUPS and makes the cups-pdf printer "PDF" the default one: a printed page lands as a PDF in ~/PDF.
set -eu
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
