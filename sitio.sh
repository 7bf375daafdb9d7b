#!/usr/bin/env bash
# Builds, starts and stops the site: the SQL Server Express stand-in (stubs/SqlServer), fastcgi-mono-server4
# serving src/ and nginx in front of it on 127.0.0.1:8080. Run-time files go to .sitio/.
#   ./sitio.sh compilar   build the site and the stand-ins
#   ./sitio.sh iniciar    build, then start the site in the background (database src/App_Data/DatosGC.db)
#   ./sitio.sh parar      stop it
#   ./sitio.sh pruebas    start it on a fresh database, run the tests, stop it
set -u
raiz=$(cd "$(dirname "$0")" && pwd)
run="$raiz/.sitio"
bd="${GC_BD:-$raiz/src/App_Data/DatosGC.db}"

compilar() {
    dotnet build "$raiz/src/GCAplicacionWeb.csproj" -nologo -v q &&
    dotnet build "$raiz/stubs/SqlServer/SqlServer.csproj" -nologo -v q
}

iniciar() {
    compilar || return 1
    mkdir -p "$run"
    echo "WORKGROUP:gcaplicacionweb:gcaplicacionweb" > "$run/ntlm_usuario"
    mono "$raiz/stubs/SqlServer/bin/SqlServer.exe" "$bd" "$raiz/src/App_Data/DatosGC.sql" > "$run/sqlserver.log" 2>&1 &
    echo $! > "$run/sqlserver.pid"
    MONO_IOMAP=all NTLM_USER_FILE="$run/ntlm_usuario" fastcgi-mono-server4 /applications=/:"$raiz/src/" \
        /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx_error.log;
events { }
http {
    access_log $run/nginx_access.log;
    client_body_temp_path $run/cuerpos;
    client_body_buffer_size 1m;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:8080;
        charset utf-8;
        location ~ ^/(bin|obj|App_Data)(/|\$) {
            return 404;
        }
        root $raiz/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nginx -c "$run/nginx.conf" -e "$run/nginx_error.log" || return 1
    for _ in $(seq 1 120); do
        if curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx; then
            echo "Sitio en http://127.0.0.1:8080/Default.aspx (usuario admin, contraseña Admin1)"
            return 0
        fi
        sleep 1
    done
    echo "El sitio no responde; ver $run/*.log" >&2
    return 1
}

parar() {
    [ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -e "$run/nginx_error.log" -s stop
    for f in fastcgi sqlserver; do
        [ -f "$run/$f.pid" ] && kill "$(cat "$run/$f.pid")" 2>/dev/null
        rm -f "$run/$f.pid"
    done
    return 0
}

pruebas() {
    export GC_BD="$run/pruebas.db"
    bd="$GC_BD"
    mkdir -p "$run"
    rm -f "$bd" "$raiz/src/WebPublicitaria/Default.html"
    iniciar || { parar; return 1; }
    dotnet test "$raiz/tests/GCAplicacionWeb.Tests/GCAplicacionWeb.Tests.csproj" -nologo
    local resultado=$?
    parar
    return $resultado
}

case "${1:-}" in
    compilar) compilar ;;
    iniciar) iniciar ;;
    parar) parar ;;
    pruebas) pruebas ;;
    *) echo "uso: $0 compilar | iniciar | parar | pruebas" >&2; exit 2 ;;
esac
