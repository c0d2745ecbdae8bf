#!/bin/bash
# Host set-up that stands in for a Windows machine (see README): the registry's parent key that
# Windows always has, the shipped templates where the program looks for them, and a CUPS queue
# "PDF" that prints to $HOME/PDF as the printer.
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p /LandaRix/Templates
cp -n "$here"/LandaRix/Templates/*.plt /LandaRix/Templates/ 2>/dev/null
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
	/usr/sbin/cupsd
	for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
	lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd && lpadmin -d PDF
fi
