#!/bin/sh
# Starts MariaDB when it is not running, creates the blog database and its user, and loads the schema afresh.
set -e
if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null
fi
mysql -uroot <<'SQL'
DROP DATABASE IF EXISTS blog;
CREATE DATABASE blog CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'blog'@'localhost' IDENTIFIED BY 'blog';
GRANT ALL ON blog.* TO 'blog'@'localhost';
SQL
mysql -uroot blog < 002_BLOG/src/BLOG/schema.sql
