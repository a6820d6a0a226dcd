#!/usr/bin/env bash
# Sets up the printer named "generica" that Servicio/Imprimir prints to (VerificaManager.sndToPrint):
# a PDF queue of CUPS (Debian's cups and printer-driver-cups-pdf), reached by Mono's printing
# through libgdiplus and libcups. PDFs land in ~/PDF of the user the site runs as. Needs root.
set -euo pipefail
pgrep -x cupsd >/dev/null || { /usr/sbin/cupsd; sleep 1; }
lpstat -p generica >/dev/null 2>&1 || lpadmin -p generica -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
