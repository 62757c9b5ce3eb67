#!/usr/bin/env bash
# Builds everything and starts the site on http://127.0.0.1:8080/ with its stand-ins; Ctrl+C stops all.
# The database and mail are kept in data/ (delete it for a fresh database).
. "$(dirname "$0")/services.sh"
build_all || exit 1
start_services "$ROOT/data" || exit 1
echo "BraleBex: http://127.0.0.1:$HTTP_PORT/  (Ctrl+C stops the site and its stand-ins)"
trap "exit 130" INT TERM
wait
