#!/usr/bin/env python3
"""Makes the Android resource ids of the head project, as Xamarin.Android's build does.

Usage: aapt_resources.py <Droid folder> <output folder>
Debian's aapt compiles <Droid>/Resources and Properties/AndroidManifest.xml against the framework
resources into R.java; this turns R.java into <output>/Resource.aapt.cs, the members of the partial
class LanmeRix.Droid.Resource (Layout, Id, Style, Drawable, ...). aapt wants lower-case file names,
so the resources are copied lower-cased and each file-based name keeps its file's own case in C#.
"""
import os
import re
import shutil
import subprocess
import sys

FRAMEWORK = "/usr/share/android-framework-res/framework-res.apk"


def main(droid, out):
    res = os.path.join(out, "res")
    shutil.rmtree(res, ignore_errors=True)
    names = {}
    for folder in os.listdir(os.path.join(droid, "Resources")):
        os.makedirs(os.path.join(res, folder))
        for name in os.listdir(os.path.join(droid, "Resources", folder)):
            shutil.copy(os.path.join(droid, "Resources", folder, name), os.path.join(res, folder, name.lower()))
            stem = os.path.splitext(name)[0]
            names[(folder.split("-")[0], stem.lower())] = stem

    subprocess.run(["aapt", "package", "-f", "-m", "-M", os.path.join(droid, "Properties", "AndroidManifest.xml"),
                    "-S", res, "-I", FRAMEWORK, "-J", out], check=True)
    java = next(os.path.join(d, "R.java") for d, _, files in os.walk(out) if "R.java" in files)

    lines = ["// Made by aapt_resources.py from aapt's R.java; do not edit.", "namespace LanmeRix.Droid", "{",
             "    public partial class Resource", "    {"]
    for kind, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", open(java).read(), re.S):
        members = re.findall(r"public static final int (\w+)=(0x[0-9a-f]+);", body)
        if not members:
            continue
        lines += ["        public partial class " + kind.capitalize(), "        {"]
        lines += ["            public const int {0} = {1};".format(names.get((kind, name), name), value) for name, value in members]
        lines += ["        }"]
    lines += ["    }", "}", ""]
    with open(os.path.join(out, "Resource.aapt.cs"), "w") as f:
        f.write("\n".join(lines))


if __name__ == "__main__":
    main(sys.argv[1], sys.argv[2])
