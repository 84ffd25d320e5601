#!/usr/bin/env bash
# Stand-ins for the hospital's servers: installs Mono and MariaDB when missing, starts MariaDB on
# 127.0.0.1:3306 with the stand-in HOSxP database and the empty databases the tests use, then
# starts the stand-in of the network's web API (hospital_api.py) on 127.0.0.1:7099.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v mysqld >/dev/null; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mariadb-server </dev/null
fi

if ! mysqladmin ping --silent >/dev/null 2>&1; then
    service mariadb start </dev/null
fi

mysql <<'SQL'
CREATE USER IF NOT EXISTS 'rxlink'@'%' IDENTIFIED BY 'rxlink';
GRANT ALL PRIVILEGES ON *.* TO 'rxlink'@'%';
DROP DATABASE IF EXISTS hosxp;
CREATE DATABASE hosxp CHARACTER SET utf8mb4;
SQL
for db in hosxp2 hos_edit phar q_seltabex risk jallevia gotowin kph me inter dhdc; do
    mysql -e "CREATE DATABASE IF NOT EXISTS $db CHARACTER SET utf8mb4"
done
mysql hosxp < hosxp.sql

if ! (exec 3<>/dev/tcp/127.0.0.1/7099) 2>/dev/null; then
    nohup python3 hospital_api.py >/tmp/hospital_api.log 2>&1 </dev/null &
    for _ in $(seq 50); do
        (exec 3<>/dev/tcp/127.0.0.1/7099) 2>/dev/null && break
        sleep 0.1
    done
fi
