#!/bin/bash
# Prepares this machine: Mono, libgdiplus, libwebp, Xvfb and MariaDB from Debian's packages, a
# running MariaDB on 127.0.0.1 and its user sbo/sbo (all databases sbo creates are its own).
set -e
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v mariadbd >/dev/null || command -v mysqld >/dev/null || need+=(mariadb-server)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
ls /usr/lib/*/libwebp.so.7 >/dev/null 2>&1 || need+=(libwebp7)
command -v python3 >/dev/null || need+=(python3)
if [ ${#need[@]} -gt 0 ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq "${need[@]}" >/dev/null
fi
if ! mariadb-admin --protocol=socket ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
  (mariadbd-safe --bind-address=127.0.0.1 >/dev/null 2>&1 &) || (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mariadb-admin --protocol=socket ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb --protocol=socket -e "CREATE USER IF NOT EXISTS 'sbo'@'localhost' IDENTIFIED BY 'sbo'; CREATE USER IF NOT EXISTS 'sbo'@'127.0.0.1' IDENTIFIED BY 'sbo'; GRANT ALL PRIVILEGES ON *.* TO 'sbo'@'localhost'; GRANT ALL PRIVILEGES ON *.* TO 'sbo'@'127.0.0.1'; FLUSH PRIVILEGES;"
