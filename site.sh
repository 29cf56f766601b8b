#!/usr/bin/env bash
# SchoolVOD: ./site.sh start (build, fresh database, start the site) | stop | test
set -eu
cd "$(dirname "$0")"
ROOT=$PWD RUN=$PWD/.run SITE=$PWD/src/SchoolVOD

install() {
    local need="" p
    for p in mono-complete mono-fastcgi-server4 nginx mariadb-server ffmpeg; do
        dpkg -s $p >/dev/null 2>&1 || need="$need $p"
    done
    if [ -n "$need" ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y $need
    fi
}

wait_for() { # $1: what, then the test command
    local what=$1 i; shift
    for i in $(seq 120); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done
    echo "$what did not start"; tail -20 $RUN/*.log; exit 1
}

start() {
    install
    dotnet build SchoolVOD.sln -c Release
    stop
    mkdir -p $RUN $SITE/Files
    ln -sf "$(command -v ffmpeg)" $SITE/ffmpeg.exe
    rm -rf $RUN/mysql
    mariadb-install-db --no-defaults --user=root --datadir=$RUN/mysql --auth-root-authentication-method=normal >$RUN/mariadb-install.log
    mariadbd --no-defaults --user=root --datadir=$RUN/mysql --socket=$RUN/mysql.sock --pid-file=$RUN/mariadb.pid \
        --bind-address=127.0.0.1 --port=13306 --lower-case-table-names=1 --character-set-server=utf8mb4 \
        --sql-mode=NO_BACKSLASH_ESCAPES >$RUN/mariadb.log 2>&1 &
    wait_for MariaDB mariadb --no-defaults -S $RUN/mysql.sock -uroot -e 'select 1'
    mariadb --no-defaults -S $RUN/mysql.sock -uroot --default-character-set=utf8mb4 <$SITE/App_Data/SchoolVOD.sql
    nohup dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll >$RUN/sqlserver.log 2>&1 &
    echo $! >$RUN/sqlserver.pid
    nohup fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:19000 >$RUN/fastcgi.log 2>&1 &
    echo $! >$RUN/fastcgi.pid
    sed "s|@SITE@|$SITE|" nginx.conf >$RUN/nginx.conf
    nginx -c $RUN/nginx.conf -p $RUN
    wait_for "The site" curl -sf -o /dev/null --max-time 60 http://127.0.0.1:8080/Admin/
    echo "SchoolVOD: http://127.0.0.1:8080/ (admin: http://127.0.0.1:8080/Admin/)"
}

stop() {
    [ -f $RUN/nginx.pid ] && nginx -c $RUN/nginx.conf -p $RUN -s stop 2>/dev/null || true
    local p i
    for p in fastcgi sqlserver mariadb; do
        [ -f $RUN/$p.pid ] || continue
        local pid; pid=$(cat $RUN/$p.pid)
        kill $pid 2>/dev/null || true
        for i in $(seq 30); do kill -0 $pid 2>/dev/null || break; sleep 1; done
        rm -f $RUN/$p.pid
    done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test) start; trap stop EXIT; dotnet test tests --no-build -c Release ;;
    *) echo "usage: $0 start|stop|test"; exit 2 ;;
esac
