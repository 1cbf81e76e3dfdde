#!/usr/bin/env bash
# Starts or stops an ASP.NET site folder under Debian's mono-fastcgi-server4 behind nginx-light, both on
# loopback: nginx listens on 127.0.0.1:<httpPort> and passes every request to the FastCGI server on
# 127.0.0.1:<httpPort+1000>. The nginx config, pid and log files live in a temporary folder named after the
# site folder (/tmp/site-<hash>). Works as root and as another user.
#   Usage: scripts/site.sh start <siteDir> <httpPort>     scripts/site.sh stop <siteDir>
set -e
site=$(cd "$2" && pwd)
dir=/tmp/site-$(echo "$site" | md5sum | cut -c1-8)
case "$1" in
start)
    port=$3; fport=$((port + 1000))
    bash "$0" stop "$site" 2>/dev/null || true
    rm -rf "$dir"; mkdir -p "$dir"
    cat > "$dir/nginx.conf" <<CONF
user $(id -un);
pid $dir/nginx.pid;
error_log $dir/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $dir/nginx-access.log;
    client_body_temp_path $dir/body; fastcgi_temp_path $dir/fastcgi; proxy_temp_path $dir/proxy;
    uwsgi_temp_path $dir/uwsgi; scgi_temp_path $dir/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fport;
        }
    }
}
CONF
    export MONO_IOMAP=${MONO_IOMAP:-all}
    setsid fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:$fport \
        --logfile="$dir/fastcgi.log" --loglevels=Standard </dev/null >"$dir/fastcgi.out" 2>&1 &
    echo $! > "$dir/fastcgi.pid"
    nginx -c "$dir/nginx.conf" -p "$dir" -e "$dir/nginx-error.log"
    # The first request compiles the site: wait until it answers with anything but a gateway error.
    for i in $(seq 120); do
        code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/" || true)
        case "$code" in 000|502|503|504) sleep 1;; *) echo "$site on http://127.0.0.1:$port/"; exit 0;; esac
    done
    echo "site did not answer; see $dir" >&2; exit 1;;
stop)
    for f in "$dir/nginx.pid" "$dir/fastcgi.pid"; do
        [ -f "$f" ] || continue
        pid=$(cat "$f"); kill "$pid" 2>/dev/null || true
        for i in $(seq 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        rm -f "$f"
    done;;
esac
