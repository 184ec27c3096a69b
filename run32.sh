# run32.sh PROGRAM.exe ARGS...: runs a .NET program under 32-bit Mono, first installing that Mono into .mono32/.
set -e
M="$(cd "$(dirname "$0")" && pwd)/.mono32" Q=
case "$(uname -m)" in x86_64|i?86) ;; *) Q=qemu-i386;; esac
if [ ! -f "$M/config32" ]; then
  { dpkg --add-architecture i386 && apt-get update -qq
  apt-get install -y -qq --no-install-recommends mono-devel libc6:i386 zlib1g:i386 libgssapi-krb5-2:i386 ${Q:+qemu-user}
  T=$(mktemp -d) && cd "$T" && apt-get download mono-runtime-sgen:i386 mono-runtime-common:i386 && cd - ; } >&2
  for d in "$T"/*.deb; do dpkg-deb -x "$d" "$M"; done
  sed "s#\$mono_libdir#$M/usr/lib#g" "$M/etc/mono/config" > "$M/config32"
fi
export MONO_IOMAP=all LD_LIBRARY_PATH="$M/usr/lib"
exec $Q "$M/usr/bin/mono-sgen" --config "$M/config32" "$@"
