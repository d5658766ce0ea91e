#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, MariaDB), starts the MariaDB server with the test
# database, builds both parts and runs all tests under Xvfb. Run it from anywhere as root.
set -euo pipefail
cd "$(dirname "$0")"

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v xvfb-run >/dev/null || missing+=(xvfb xauth)
command -v mariadbd >/dev/null || missing+=(mariadb-server)
dpkg -s libgdiplus fonts-dejavu-core >/dev/null 2>&1 || missing+=(libgdiplus fonts-dejavu-core)
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi

# The test database: server on this machine, database and user named in the tests' App.config.
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
for i in $(seq 1 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS tallalix_test;
CREATE USER IF NOT EXISTS 'tallalix'@'localhost' IDENTIFIED BY 'tallalix';
CREATE USER IF NOT EXISTS 'tallalix'@'127.0.0.1' IDENTIFIED BY 'tallalix';
GRANT ALL ON tallalix_test.* TO 'tallalix'@'localhost';
GRANT ALL ON tallalix_test.* TO 'tallalix'@'127.0.0.1';
SQL

dotnet build Tallalix.Foundation.sln
xvfb-run -a dotnet test Tallalix.Foundation.sln --no-build
