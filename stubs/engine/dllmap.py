#!/usr/bin/env python3
"""Writes the Mono dllmap configs for the engine stand-in (stubs/engine).

Scans the DllImport attributes of the component's C# sources and maps every imported library
(cmll11.dll, cmls11.dll, user32, gdi32, kernel32, msvcrt, ...) onto the stand-in's library, in
both spellings (with and without .dll, case-insensitive "i:"), with a dllentry for every entry
point whose name is decorated (an "@N" suffix, or '_' before a capital): the C symbol is the
undecorated name (_LlJobOpen@4 -> LlJobOpen, _LlGetDlgboxMode -> LlGetDlgboxMode).
  out/listlabel11.dll.config         002/src                       -> libllengine.so
  out/listlabel11unicode.dll.config  001/src + 002/src without the four files 001 replaces
                                                                    -> libllenginew.so
"""
import os, re, sys
from xml.sax.saxutils import quoteattr

HERE = os.path.dirname(os.path.abspath(__file__))
ROOT = os.path.normpath(os.path.join(HERE, "..", ".."))
SRC002 = os.path.join(ROOT, "002_evrilixListLabel11", "src")
SRC001 = os.path.join(ROOT, "001_evrilixListLabel11", "src")
REPLACED = {"ListLabel.cs", "DesignerObject.cs", "ListLabelPreviewControl.cs", "ListLabelWebViewer.cs"}

ATTR = re.compile(r"\[\s*DllImport\s*\((?P<args>[^\]]*)\)\s*\]")
# the method name after the attributes: "static extern <type> <name>("
METHOD = re.compile(r"\bextern\s+[\w.\[\]<>]+\s+(\w+)\s*\(")


def imports(files):
	"""(dll, entry point) pairs of the DllImports in files."""
	found = []
	for path in files:
		with open(path, encoding="utf-8-sig", errors="replace") as f:
			text = f.read()
		for m in ATTR.finditer(text):
			args = m.group("args")
			dll = re.match(r'\s*"([^"]+)"', args)
			if not dll:
				continue
			entry = re.search(r'EntryPoint\s*=\s*"([^"]+)"', args)
			if entry:
				name = entry.group(1)
			else:
				method = METHOD.search(text, m.end())
				if not method:
					continue
				name = method.group(1)
			found.append((dll.group(1), name))
	return found


def undecorated(name):
	"""_LlJobOpen@4 -> LlJobOpen, _LlGetDlgboxMode -> LlGetDlgboxMode; _controlfp stays."""
	name = re.sub(r"@\d+$", "", name)
	return name[1:] if re.match(r"_[A-Z]", name) else name


def config(pairs, target):
	bases = {}
	for dll, name in pairs:
		base = dll.lower()
		if base.endswith(".dll"):
			base = base[:-4]
		bases.setdefault(base, set()).add(name)
	out = ["<configuration>"]
	for base in sorted(bases):
		entries = sorted(n for n in bases[base] if undecorated(n) != n)
		for spelling in (base, base + ".dll"):
			out.append("\t<dllmap dll=%s target=%s>" % (quoteattr("i:" + spelling), quoteattr(target)))
			for n in entries:
				out.append("\t\t<dllentry dll=%s name=%s target=%s/>" % (quoteattr(target), quoteattr(n), quoteattr(undecorated(n))))
			out.append("\t</dllmap>")
	out.append("</configuration>")
	return "\n".join(out) + "\n"


def cs_files(folder, skip=()):
	return sorted(os.path.join(folder, f) for f in os.listdir(folder) if f.endswith(".cs") and f not in skip)


def main():
	outdir = os.path.join(HERE, "out")
	os.makedirs(outdir, exist_ok=True)
	ansi = imports(cs_files(SRC002))
	uni = imports(cs_files(SRC001) + cs_files(SRC002, REPLACED))
	for name, pairs, lib in (("listlabel11.dll.config", ansi, "libllengine.so"),
			("listlabel11unicode.dll.config", uni, "libllenginew.so")):
		with open(os.path.join(outdir, name), "w") as f:
			f.write(config(pairs, lib))
	return 0


if __name__ == "__main__":
	sys.exit(main())
