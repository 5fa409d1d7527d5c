#!/bin/sh
# Usage: ./start.sh [DATAFILE.sql ...]: the site on http://127.0.0.1:8080/ with a fresh database (see README)
cd "$(dirname "$0")"
mkdir -p run
rm -f run/HotelBooking.db
trap 'trap - INT TERM EXIT; kill 0' INT TERM EXIT
python3 stubs/sqlserver.py run/HotelBooking.db src/App_Data/HotelBooking.sql "$@" &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
nginx -p "$PWD" -c nginx.conf -g 'daemon off;' &
wait
