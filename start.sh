#!/bin/bash
# Builds the screen, creates the database when it is missing, and serves http://127.0.0.1:8080/UID02168A.aspx
set -e
cd "$(dirname "$0")"
dotnet build UID02168A.csproj
mkdir -p App_Data
[ -f App_Data/ixlelin.db ] || sqlite3 App_Data/ixlelin.db < schema.sql
fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -p "$PWD/" -c nginx.conf
