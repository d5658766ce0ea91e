/*
 * Maps a file name to a content type string. Both methods start from FileInfo.Name, which holds no
 * directory part, so a path like C:\my.dir\readme has no extension and dots in folder names never
 * count. Both then take the last extension with Path.GetExtension and lowercase it.
 * MimeTypeFromExtension sends that string through one large string switch. MimeType compares the
 * native processor architecture with x86 and chooses between a registry read and a call to
 * MimeTypeFromExtension. Neither method keeps any state between calls, so they can be called in
 * any order and any number of times.
 */
using System.IO;
namespace Tallalix.Foundation.IO
{
    /// <summary>
    /// Extension methods on FileInfo that map a file name's extension to a content type string,
    /// either from a built-in table or from the system registry.
    /// </summary>
    public static class FileInfoExtensions
    {
        /// <summary>
        /// Maps the extension of the file name to a content type using only the table below. The
        /// file itself is never opened or read, so a misnamed file gets the type of its name, and
        /// the file need not exist. Any extension not listed, and a name with no extension at all,
        /// yields "text/plain".
        /// </summary>
        public static string MimeTypeFromExtension(this FileInfo instance)
        {
            // Every branch of the switch, including default, assigns mtype again, so this starting
            // value is never the one returned. The unknown-extension result is set by the default
            // branch below, and both must change together to change it.
            string mtype = "text/plain";
            // Path.GetExtension keeps the leading dot and returns only the part after the last
            // dot, so "archive.tar.gz" gives ".gz" and matches the gzip entry, not a tar entry. A
            // name with no dot gives an empty string, which matches no case and falls to default.
            // Lowercasing makes the lookup case-insensitive: "Photo.JPG" becomes ".jpg" and
            // returns "image/jpeg". ToLower uses the current culture, so every case label must
            // stay in lowercase for the match to work. Accessing Name on a null instance throws
            // NullReferenceException before any lookup.
            string ext = Path.GetExtension(instance.Name).ToLower();
            // A switch on a string compares exact, case-sensitive values, so each label must
            // include the dot and be lowercase. C# rejects duplicate case labels at compile time,
            // so an extension can appear only once. To change a mapping, edit the existing case
            // rather than adding a second one.
            switch (ext)
            {
                // The 3D model extensions here and ".qd3"/".qd3d" further down all share
                // "x-world/x-3dmf". Changing one of them leaves the others unchanged.
                case ".3dm":
                    // Worked trace: "Model.3DM" gives ".3DM" from GetExtension and ".3dm" after
                    // lowercasing. It lands here, breaks out of the switch and returns
                    // "x-world/x-3dmf" from the single return at the end.
                    mtype = "x-world/x-3dmf";
                    break;
                case ".3dmf":
                    // Labels match whole strings only, so ".3dm" does not also catch ".3dmf".
                    // "scene.3dmf" reaches this label, while "scene.3dmfx" matches neither and
                    // gets "text/plain" from the default branch.
                    mtype = "x-world/x-3dmf";
                    break;
                // Archive, object and executable formats with no specific type, such as ".a",
                // ".arc", ".bin", ".com", ".exe", ".o", ".lha", ".lzh", ".zoo" and others, map to
                // the generic "application/octet-stream".
                case ".a":
                    // Path.GetExtension also treats a leading dot as the start of an extension, so
                    // a file named just ".a" matches here, as "libutil.a" does.
                    mtype = "application/octet-stream";
                    break;
                case ".aab":
                    // ".aab", ".aam" and ".aas" return three different strings that differ only in
                    // their last segment, so each one has to be edited on its own.
                    mtype = "application/x-authorware-bin";
                    break;
                case ".aam":
                    mtype = "application/x-authorware-map";
                    break;
                case ".aas":
                    mtype = "application/x-authorware-seg";
                    break;
                case ".abc":
                    // Types in this table are not grouped by prefix. ".abc" returns a "text/"
                    // type, while ".js" and ".xml" further down return "application/" types. A
                    // prefix test on the result therefore cannot stand in for a list of
                    // extensions.
                    mtype = "text/vnd.abc";
                    break;
                // ".acgi", ".htm", ".html", ".htmls", ".htx" and ".shtml" all map to "text/html",
                // so output generated from any of them is reported as HTML.
                case ".acgi":
                    // The result depends on the name alone, so a script extension such as ".acgi"
                    // is reported as HTML whatever the file holds.
                    mtype = "text/html";
                    break;
                case ".afl":
                    mtype = "video/animaflex";
                    break;
                case ".ai":
                    mtype = "application/postscript";
                    break;
                // ".aif", ".aifc" and ".aiff" are three spellings of one audio format and must
                // stay in sync with each other.
                case ".aif":
                    // "Track.AIFF" and "track.aif" both lowercase to labels in this group and
                    // return "audio/aiff", so capital letters in names never split the group.
                    mtype = "audio/aiff";
                    break;
                case ".aifc":
                    mtype = "audio/aiff";
                    break;
                case ".aiff":
                    mtype = "audio/aiff";
                    break;
                case ".aim":
                    mtype = "application/x-aim";
                    break;
                case ".aip":
                    mtype = "text/x-audiosoft-intra";
                    break;
                case ".ani":
                    mtype = "application/x-navi-animation";
                    break;
                case ".aos":
                    mtype = "application/x-nokia-9000-communicator-add-on-software";
                    break;
                case ".aps":
                    // ".aps" returns "application/mime", a different string from the
                    // "message/rfc822" that ".mime" returns further down.
                    mtype = "application/mime";
                    break;
                case ".arc":
                    mtype = "application/octet-stream";
                    break;
                case ".arj":
                    // ".arj" has its own "application/arj" entry. ".arc", just above it, returns
                    // the generic binary type instead.
                    mtype = "application/arj";
                    break;
                case ".art":
                    mtype = "image/x-jg";
                    break;
                // ".asf" and ".asx" both return "video/x-ms-asf". A playlist file and a media file
                // therefore get the same type here.
                case ".asf":
                    mtype = "video/x-ms-asf";
                    break;
                case ".asm":
                    // ".asm" and ".s" both return "text/x-asm", so assembly sources are not
                    // reported as "text/plain" the way most C sources are.
                    mtype = "text/x-asm";
                    break;
                case ".asp":
                    // ".asp" returns "text/asp", which differs from the "text/html" given to
                    // ".acgi", ".htm" and the other HTML-group extensions.
                    mtype = "text/asp";
                    break;
                case ".asx":
                    mtype = "video/x-ms-asf";
                    break;
                case ".au":
                    // ".au" and ".snd" both return "audio/basic". Changing one of them leaves the
                    // other unchanged.
                    mtype = "audio/basic";
                    break;
                case ".avi":
                    // "Clip.AVI" lowercases to ".avi" and returns "video/avi". A double name like
                    // "clip.avi.bak" ends in ".bak", which no label matches, so it returns
                    // "text/plain".
                    mtype = "video/avi";
                    break;
                case ".avs":
                    mtype = "video/avs-video";
                    break;
                case ".bcpio":
                    mtype = "application/x-bcpio";
                    break;
                case ".bin":
                    mtype = "application/octet-stream";
                    break;
                // ".bm" is an alias of ".bmp" and maps to the same "image/bmp".
                case ".bm":
                    mtype = "image/bmp";
                    break;
                case ".bmp":
                    mtype = "image/bmp";
                    break;
                case ".boo":
                    // ".boo" and ".book" both return "application/book".
                    mtype = "application/book";
                    break;
                case ".book":
                    mtype = "application/book";
                    break;
                // ".boz" and ".bz2" both map to "application/x-bzip2", while ".bz" has its own
                // "application/x-bzip" entry.
                case ".boz":
                    mtype = "application/x-bzip2";
                    break;
                case ".bsh":
                    mtype = "application/x-bsh";
                    break;
                case ".bz":
                    mtype = "application/x-bzip";
                    break;
                case ".bz2":
                    mtype = "application/x-bzip2";
                    break;
                // Source-code extensions such as ".c", ".c++", ".cc", ".cxx", ".h", ".hh",
                // ".java", ".pl" and ".m" map to "text/plain". That is the same value the default
                // branch gives, so deleting one of these cases would not change its result. They
                // only document that the extension was considered. ".cpp" is the exception and
                // maps to "text/x-c".
                case ".c":
                    mtype = "text/plain";
                    break;
                // The label holds the literal characters "++". GetExtension returns them unchanged
                // because only the dot separates the extension.
                case ".c++":
                    mtype = "text/plain";
                    break;
                case ".cat":
                    // ".cat" returns a PKI type rather than a text type. Any file named with this
                    // extension gets that type, because the contents are never examined.
                    mtype = "application/vnd.ms-pki.seccat";
                    break;
                case ".cc":
                    mtype = "text/plain";
                    break;
                case ".ccad":
                    mtype = "application/clariscad";
                    break;
                case ".cco":
                    mtype = "application/x-cocoa";
                    break;
                case ".cdf":
                    mtype = "application/cdf";
                    break;
                // ".cer" and ".crt" share "application/pkix-cert", while ".der" maps to
                // "application/x-x509-ca-cert". Certificates can get different types depending on
                // the extension used.
                case ".cer":
                    mtype = "application/pkix-cert";
                    break;
                case ".cha":
                    // ".cha" and ".chat" both return "application/x-chat".
                    mtype = "application/x-chat";
                    break;
                case ".chat":
                    mtype = "application/x-chat";
                    break;
                case ".class":
                    // ".class" returns "application/java", while ".jav" and ".java" return
                    // "text/plain". Compiled files and source files of the same language therefore
                    // get different types.
                    mtype = "application/java";
                    break;
                case ".com":
                    mtype = "application/octet-stream";
                    break;
                case ".conf":
                    // ".conf", ".def", ".idc", ".list", ".log", ".lst", ".mar", ".sdml" and
                    // ".text" also set "text/plain", the same value the default branch gives.
                    mtype = "text/plain";
                    break;
                case ".cpio":
                    mtype = "application/x-cpio";
                    break;
                case ".cpp":
                    mtype = "text/x-c";
                    break;
                case ".cpt":
                    mtype = "application/x-cpt";
                    break;
                case ".crl":
                    mtype = "application/pkcs-crl";
                    break;
                case ".crt":
                    mtype = "application/pkix-cert";
                    break;
                case ".csh":
                    // ".csh", ".sh" and ".ksh" return "application/" types, while ".tcsh" and
                    // ".zsh" return "text/x-script." types, so shell scripts do not share one
                    // type.
                    mtype = "application/x-csh";
                    break;
                case ".css":
                    // "site.CSS" becomes ".css" and returns "text/css". A compound name such as
                    // "site.min.css" also ends in ".css" and returns the same value.
                    mtype = "text/css";
                    break;
                case ".cxx":
                    mtype = "text/plain";
                    break;
                // ".dcr", ".dir" and ".dxr" all map to "application/x-director".
                case ".dcr":
                    mtype = "application/x-director";
                    break;
                case ".deepv":
                    mtype = "application/x-deepv";
                    break;
                case ".def":
                    mtype = "text/plain";
                    break;
                case ".der":
                    mtype = "application/x-x509-ca-cert";
                    break;
                case ".dif":
                    // ".dif" and ".dv" both return "video/x-dv".
                    mtype = "video/x-dv";
                    break;
                case ".dir":
                    mtype = "application/x-director";
                    break;
                case ".dl":
                    mtype = "video/dl";
                    break;
                // Word-processor extensions ".doc", ".dot", ".w6w", ".wiz" and ".word" all return
                // "application/msword". WordPerfect extensions have their own entries further
                // down.
                case ".doc":
                    // "Report.doc" returns the type set here. "Report.docx" ends in ".docx", which
                    // no label matches, so it gets "text/plain" from the default branch.
                    mtype = "application/msword";
                    break;
                case ".dot":
                    mtype = "application/msword";
                    break;
                case ".dp":
                    mtype = "application/commonground";
                    break;
                case ".drw":
                    mtype = "application/drafting";
                    break;
                case ".dump":
                    // ".dump", ".saveme" and ".psd" also return "application/octet-stream". A
                    // caller cannot tell these apart from any other generic binary by the result
                    // alone.
                    mtype = "application/octet-stream";
                    break;
                case ".dv":
                    mtype = "video/x-dv";
                    break;
                case ".dvi":
                    mtype = "application/x-dvi";
                    break;
                case ".dwf":
                    // ".dwf" returns a "model/" type, unlike ".dwg", ".dxf" and ".svf", which
                    // share an "image/" type.
                    mtype = "model/vnd.dwf";
                    break;
                // ".dwg", ".dxf" and ".svf" all map to "image/vnd.dwg".
                case ".dwg":
                    mtype = "image/vnd.dwg";
                    break;
                case ".dxf":
                    mtype = "image/vnd.dwg";
                    break;
                case ".dxr":
                    mtype = "application/x-director";
                    break;
                case ".el":
                    // ".el" returns a "text/x-script." type, while ".elc" returns
                    // "application/x-elc", so the source and compiled forms differ.
                    mtype = "text/x-script.elisp";
                    break;
                case ".elc":
                    mtype = "application/x-elc";
                    break;
                case ".env":
                    // ".env" returns "application/x-envoy" and ".evy" returns "application/envoy".
                    // The two strings differ only by the "x-" prefix.
                    mtype = "application/x-envoy";
                    break;
                // ".ai", ".eps" and ".ps" all map to "application/postscript".
                case ".eps":
                    mtype = "application/postscript";
                    break;
                case ".es":
                    mtype = "application/x-esrehber";
                    break;
                case ".etx":
                    mtype = "text/x-setext";
                    break;
                case ".evy":
                    mtype = "application/envoy";
                    break;
                case ".exe":
                    // "Setup.EXE" lowercases to ".exe" and returns "application/octet-stream".
                    // Executables get no type of their own in this table.
                    mtype = "application/octet-stream";
                    break;
                case ".f":
                    // ".f" and ".f90" return "text/plain", while ".f77" and ".for" return
                    // "text/x-fortran". Related extensions therefore do not share one result.
                    mtype = "text/plain";
                    break;
                case ".f77":
                    mtype = "text/x-fortran";
                    break;
                case ".f90":
                    mtype = "text/plain";
                    break;
                case ".fdf":
                    mtype = "application/vnd.fdf";
                    break;
                case ".fif":
                    mtype = "image/fif";
                    break;
                case ".fli":
                    mtype = "video/fli";
                    break;
                case ".flo":
                    // ".flo" and ".turbot" both return "image/florian".
                    mtype = "image/florian";
                    break;
                case ".flx":
                    mtype = "text/vnd.fmi.flexstor";
                    break;
                case ".fmf":
                    mtype = "video/x-atomic3d-feature";
                    break;
                case ".for":
                    mtype = "text/x-fortran";
                    break;
                case ".fpx":
                    mtype = "image/vnd.fpx";
                    break;
                case ".frl":
                    mtype = "application/freeloader";
                    break;
                case ".funk":
                    // ".funk", ".my" and ".pfunk" all return "audio/make".
                    mtype = "audio/make";
                    break;
                case ".g":
                    mtype = "text/plain";
                    break;
                case ".g3":
                    mtype = "image/g3fax";
                    break;
                case ".gif":
                    // "Anim.GIF" lowercases to ".gif" and returns "image/gif".
                    mtype = "image/gif";
                    break;
                case ".gl":
                    mtype = "video/gl";
                    break;
                case ".gsd":
                    mtype = "audio/x-gsm";
                    // ".gsd" and ".gsm" both return "audio/x-gsm".
                    break;
                case ".gsm":
                    mtype = "audio/x-gsm";
                    break;
                case ".gsp":
                    mtype = "application/x-gsp";
                    break;
                case ".gss":
                    mtype = "application/x-gss";
                    break;
                case ".gtar":
                    // ".gtar" returns "application/x-gtar", ".tar" returns "application/x-tar" and
                    // ".ustar" has yet another type, so the three tar-like names give three
                    // results.
                    mtype = "application/x-gtar";
                    break;
                // ".gz" and ".gzip" both map to "application/x-gzip". ".tgz" and ".z" map to
                // "application/x-compressed" instead.
                case ".gz":
                    mtype = "application/x-gzip";
                    break;
                case ".gzip":
                    mtype = "application/x-gzip";
                    break;
                case ".h":
                    mtype = "text/plain";
                    break;
                case ".hdf":
                    mtype = "application/x-hdf";
                    break;
                case ".help":
                    // ".help" returns "application/x-helpfile" and ".hlp" returns
                    // "application/hlp", so the two help-file extensions do not share a type.
                    mtype = "application/x-helpfile";
                    break;
                case ".hgl":
                    mtype = "application/vnd.hp-hpgl";
                    break;
                case ".hh":
                    mtype = "text/plain";
                    break;
                case ".hlb":
                    mtype = "text/x-script";
                    break;
                case ".hlp":
                    mtype = "application/hlp";
                    break;
                // ".hgl", ".hpg" and ".hpgl" share one plotter type.
                case ".hpg":
                    mtype = "application/vnd.hp-hpgl";
                    break;
                case ".hpgl":
                    mtype = "application/vnd.hp-hpgl";
                    break;
                case ".hqx":
                    mtype = "application/binhex";
                    break;
                case ".hta":
                    // ".hta" returns an "application/" type, while ".htc" and ".htt" return their
                    // own "text/" types. None of the three is "text/html".
                    mtype = "application/hta";
                    break;
                case ".htc":
                    mtype = "text/x-component";
                    break;
                case ".htm":
                    // "Index.HTM" lowercases to ".htm" and returns "text/html", the same result as
                    // "index.html".
                    mtype = "text/html";
                    break;
                case ".html":
                    mtype = "text/html";
                    break;
                case ".htmls":
                    mtype = "text/html";
                    break;
                case ".htt":
                    mtype = "text/webviewhtml";
                    break;
                case ".htx":
                    mtype = "text/html";
                    break;
                case ".ice":
                    mtype = "x-conference/x-cooltalk";
                    break;
                case ".ico":
                    // "favicon.ico" gives ".ico" and returns "image/x-icon".
                    mtype = "image/x-icon";
                    break;
                case ".idc":
                    mtype = "text/plain";
                    break;
                case ".ief":
                    // ".ief" and ".iefs" share "image/ief".
                    mtype = "image/ief";
                    break;
                case ".iefs":
                    mtype = "image/ief";
                    break;
                case ".iges":
                    // ".iges" and ".igs" share "application/iges", and ".step" and ".stp" share
                    // "application/step" in the same way.
                    mtype = "application/iges";
                    break;
                case ".igs":
                    mtype = "application/iges";
                    break;
                case ".ima":
                    mtype = "application/x-ima";
                    break;
                case ".imap":
                    mtype = "application/x-httpd-imap";
                    break;
                case ".inf":
                    mtype = "application/inf";
                    break;
                case ".ins":
                    mtype = "application/x-internett-signup";
                    break;
                case ".ip":
                    mtype = "application/x-ip2";
                    break;
                case ".isu":
                    mtype = "video/x-isvideo";
                    break;
                case ".it":
                    mtype = "audio/it";
                    break;
                case ".iv":
                    mtype = "application/x-inventor";
                    break;
                case ".ivr":
                    // ".ivr" returns "i-world/i-vrml", ".wrz" returns "x-world/x-vrml" and ".vrml"
                    // returns "application/x-vrml", so these three names give three different
                    // strings.
                    mtype = "i-world/i-vrml";
                    break;
                case ".ivy":
                    mtype = "application/x-livescreen";
                    break;
                case ".jam":
                    mtype = "audio/x-jam";
                    break;
                case ".jav":
                    mtype = "text/plain";
                    break;
                case ".java":
                    mtype = "text/plain";
                    break;
                case ".jcm":
                    mtype = "application/x-java-commerce";
                    break;
                // Five JPEG spellings, ".jfif", ".jfif-tbnl", ".jpe", ".jpeg" and ".jpg", all
                // return "image/jpeg". The hyphenated label is matched as one extension because
                // GetExtension splits only at the last dot.
                case ".jfif":
                    mtype = "image/jpeg";
                    break;
                case ".jfif-tbnl":
                    mtype = "image/jpeg";
                    break;
                case ".jpe":
                    mtype = "image/jpeg";
                    break;
                case ".jpeg":
                    // "Scan.Jpeg" lowercases to ".jpeg" and returns "image/jpeg".
                    mtype = "image/jpeg";
                    break;
                case ".jpg":
                    mtype = "image/jpeg";
                    break;
                case ".jps":
                    // ".jps" looks like the JPEG spellings above but returns "image/x-jps", not
                    // "image/jpeg".
                    mtype = "image/x-jps";
                    break;
                case ".js":
                    // ".js" returns "application/x-javascript", not a "text/" type.
                    mtype = "application/x-javascript";
                    break;
                case ".jut":
                    mtype = "image/jutvision";
                    break;
                case ".kar":
                    mtype = "audio/midi";
                    break;
                case ".ksh":
                    mtype = "application/x-ksh";
                    break;
                case ".la":
                    // ".la" and ".lma" both return "audio/nspaudio".
                    mtype = "audio/nspaudio";
                    break;
                case ".lam":
                    mtype = "audio/x-liveaudio";
                    break;
                case ".latex":
                    // ".latex" and ".ltx" both return "application/x-latex", while ".tex" returns
                    // "application/x-tex".
                    mtype = "application/x-latex";
                    break;
                case ".lha":
                    // ".lha", ".lhx", ".lzh" and ".lzx" all return the generic binary type, so
                    // none of these archive names gets a type of its own.
                    mtype = "application/octet-stream";
                    break;
                case ".lhx":
                    mtype = "application/octet-stream";
                    break;
                case ".list":
                    mtype = "text/plain";
                    break;
                case ".lma":
                    mtype = "audio/nspaudio";
                    break;
                case ".log":
                    // "build.LOG" becomes ".log" and returns "text/plain". "build.log.1" ends in
                    // ".1", which no label matches, and also returns "text/plain", through the
                    // default branch instead.
                    mtype = "text/plain";
                    break;
                case ".lsp":
                    mtype = "application/x-lisp";
                    break;
                case ".lst":
                    mtype = "text/plain";
                    break;
                case ".lsx":
                    // ".lsx" returns "text/x-la-asf", while ".asf" and ".asx" return a "video/"
                    // type.
                    mtype = "text/x-la-asf";
                    break;
                case ".ltx":
                    mtype = "application/x-latex";
                    break;
                case ".lzh":
                    mtype = "application/octet-stream";
                    break;
                case ".lzx":
                    mtype = "application/octet-stream";
                    break;
                case ".m":
                    mtype = "text/plain";
                    break;
                // MPEG video extensions ".m1v", ".m2v", ".mpe", ".mpeg" and ".mpg" return
                // "video/mpeg". Audio extensions ".m2a", ".mp2", ".mp3", ".mpa" and ".mpga" return
                // "audio/mpeg".
                case ".m1v":
                    mtype = "video/mpeg";
                    break;
                case ".m2a":
                    mtype = "audio/mpeg";
                    break;
                case ".m2v":
                    mtype = "video/mpeg";
                    break;
                case ".m3u":
                    // ".m3u" returns "audio/x-mpequrl", a separate string from the "audio/mpeg" of
                    // the audio group below.
                    mtype = "audio/x-mpequrl";
                    break;
                case ".man":
                    // ".man", ".me" and ".ms" each return their own "application/x-troff-" type,
                    // while ".roff", ".t" and ".tr" share the plain "application/x-troff".
                    mtype = "application/x-troff-man";
                    break;
                case ".map":
                    mtype = "application/x-navimap";
                    break;
                case ".mar":
                    mtype = "text/plain";
                    break;
                case ".mbd":
                    mtype = "application/mbedlet";
                    break;
                // The "$" is part of the extension text and is compared literally. Switch labels
                // are not patterns.
                case ".mc$":
                    mtype = "application/x-magic-cap-package-1.0";
                    break;
                case ".mcd":
                    mtype = "application/mcad";
                    break;
                case ".mcf":
                    mtype = "text/mcf";
                    break;
                case ".mcp":
                    mtype = "application/netmc";
                    break;
                case ".me":
                    mtype = "application/x-troff-me";
                    break;
                // ".mht", ".mhtml" and ".mime" are reported as "message/rfc822".
                case ".mht":
                    mtype = "message/rfc822";
                    break;
                case ".mhtml":
                    mtype = "message/rfc822";
                    break;
                // ".kar", ".mid" and ".midi" share "audio/midi", while ".rmi" uses "audio/mid".
                case ".mid":
                    mtype = "audio/midi";
                    break;
                case ".midi":
                    mtype = "audio/midi";
                    break;
                case ".mif":
                    mtype = "application/x-mif";
                    break;
                case ".mime":
                    mtype = "message/rfc822";
                    break;
                case ".mjf":
                    mtype = "audio/x-vnd.audioexplosion.mjuicemediafile";
                    break;
                case ".mjpg":
                    mtype = "video/x-motion-jpeg";
                    break;
                case ".mm":
                    // ".mm" and ".mme" both return "application/base64".
                    mtype = "application/base64";
                    break;
                case ".mme":
                    mtype = "application/base64";
                    break;
                case ".mod":
                    // ".mod" returns "audio/mod", and ".it", ".s3m" and ".xm" each return their
                    // own "audio/" type as well.
                    mtype = "audio/mod";
                    break;
                // ".moov", ".mov" and ".qt" all map to "video/quicktime".
                case ".moov":
                    mtype = "video/quicktime";
                    break;
                case ".mov":
                    mtype = "video/quicktime";
                    break;
                case ".movie":
                    // ".movie" and ".mv" return the same string.
                    mtype = "video/x-sgi-movie";
                    break;
                case ".mp2":
                    mtype = "audio/mpeg";
                    break;
                case ".mp3":
                    // "Song.MP3" lowercases to ".mp3" and returns "audio/mpeg". No label matches
                    // ".mp4", so "clip.mp4" returns "text/plain".
                    mtype = "audio/mpeg";
                    break;
                case ".mpa":
                    mtype = "audio/mpeg";
                    break;
                case ".mpc":
                    // ".mpc" returns "application/x-project", which differs from the project type
                    // shared by ".mpp" through ".mpx" below.
                    mtype = "application/x-project";
                    break;
                case ".mpe":
                    mtype = "video/mpeg";
                    break;
                case ".mpeg":
                    mtype = "video/mpeg";
                    break;
                case ".mpg":
                    // "Movie.MPG" lowercases to ".mpg" and returns "video/mpeg". The next label,
                    // ".mpga", returns "audio/mpeg", so one added letter switches the result from
                    // video to audio.
                    mtype = "video/mpeg";
                    break;
                case ".mpga":
                    mtype = "audio/mpeg";
                    break;
                // ".mpp", ".mpt", ".mpv" and ".mpx" all map to one project-file type.
                case ".mpp":
                    mtype = "application/vnd.ms-project";
                    break;
                case ".mpt":
                    mtype = "application/vnd.ms-project";
                    break;
                case ".mpv":
                    mtype = "application/vnd.ms-project";
                    break;
                case ".mpx":
                    mtype = "application/vnd.ms-project";
                    break;
                case ".mrc":
                    mtype = "application/marc";
                    break;
                case ".ms":
                    mtype = "application/x-troff-ms";
                    break;
                case ".mv":
                    mtype = "video/x-sgi-movie";
                    break;
                case ".my":
                    mtype = "audio/make";
                    break;
                case ".mzz":
                    mtype = "application/x-vnd.audioexplosion.mzz";
                    break;
                case ".nap":
                    mtype = "image/naplps";
                    break;
                case ".naplps":
                    mtype = "image/naplps";
                    break;
                case ".nc":
                    mtype = "application/x-netcdf";
                    break;
                case ".ncm":
                    mtype = "application/vnd.nokia.configuration-message";
                    break;
                case ".nif":
                    // ".nif" and ".niff" both return "image/x-niff", and ".nap" and ".naplps"
                    // share "image/naplps" in the same way.
                    mtype = "image/x-niff";
                    break;
                case ".niff":
                    mtype = "image/x-niff";
                    break;
                case ".nix":
                    mtype = "application/x-mix-transfer";
                    break;
                case ".nsc":
                    mtype = "application/x-conference";
                    break;
                case ".nvd":
                    mtype = "application/x-navidoc";
                    break;
                case ".o":
                    // An object file such as "main.o" returns the generic binary type.
                    mtype = "application/octet-stream";
                    break;
                case ".oda":
                    mtype = "application/oda";
                    break;
                case ".omc":
                    mtype = "application/x-omc";
                    break;
                case ".omcd":
                    mtype = "application/x-omcdatamaker";
                    break;
                case ".omcr":
                    mtype = "application/x-omcregerator";
                    break;
                case ".p":
                    // ".p" returns "text/x-pascal" and ".pas" returns "text/pascal". The strings
                    // differ by the "x-" prefix, so Pascal sources get different types depending
                    // on the extension.
                    mtype = "text/x-pascal";
                    break;
                // The PKCS extensions ".p10" through ".p7s" each have their own type and are not
                // interchangeable.
                case ".p10":
                    mtype = "application/pkcs10";
                    break;
                case ".p12":
                    mtype = "application/pkcs-12";
                    break;
                case ".p7a":
                    mtype = "application/x-pkcs7-signature";
                    break;
                case ".p7c":
                    // ".p7c" and ".p7m" return the same "application/pkcs7-mime". ".p7s" returns
                    // "application/pkcs7-signature", while ".p7a" returns the "x-" form of that
                    // signature type.
                    mtype = "application/pkcs7-mime";
                    break;
                case ".p7m":
                    mtype = "application/pkcs7-mime";
                    break;
                case ".p7r":
                    mtype = "application/x-pkcs7-certreqresp";
                    break;
                case ".p7s":
                    mtype = "application/pkcs7-signature";
                    break;
                case ".part":
                    // ".part" and ".prt" share "application/pro_eng".
                    mtype = "application/pro_eng";
                    break;
                case ".pas":
                    mtype = "text/pascal";
                    break;
                case ".pbm":
                    // ".pbm", ".pgm" and ".ppm" each return their own portable image type. ".pnm"
                    // returns an "application/" type rather than an "image/" one.
                    mtype = "image/x-portable-bitmap";
                    break;
                case ".pcl":
                    mtype = "application/vnd.hp-pcl";
                    break;
                case ".pct":
                    // ".pct" returns "image/x-pict", while ".pic" and ".pict" return "image/pict".
                    mtype = "image/x-pict";
                    break;
                case ".pcx":
                    mtype = "image/x-pcx";
                    break;
                case ".pdb":
                    mtype = "chemical/x-pdb";
                    break;
                case ".pdf":
                    // "Invoice.PDF" lowercases to ".pdf" and returns "application/pdf".
                    // "invoice.pdf.tmp" ends in ".tmp", which no label matches, so it returns
                    // "text/plain".
                    mtype = "application/pdf";
                    break;
                case ".pfunk":
                    mtype = "audio/make";
                    break;
                case ".pgm":
                    mtype = "image/x-portable-greymap";
                    break;
                case ".pic":
                    mtype = "image/pict";
                    break;
                case ".pict":
                    mtype = "image/pict";
                    break;
                case ".pkg":
                    mtype = "application/x-newton-compatible-pkg";
                    break;
                case ".pko":
                    mtype = "application/vnd.ms-pki.pko";
                    break;
                case ".pl":
                    mtype = "text/plain";
                    break;
                case ".plx":
                    mtype = "application/x-pixclscript";
                    break;
                case ".pm":
                    // ".pm" returns "image/x-xpixmap", while ".xpm" returns "image/xpm".
                    mtype = "image/x-xpixmap";
                    break;
                case ".pm4":
                    // ".pm4" and ".pm5" share "application/x-pagemaker".
                    mtype = "application/x-pagemaker";
                    break;
                case ".pm5":
                    mtype = "application/x-pagemaker";
                    break;
                case ".png":
                    // "Logo.PNG" lowercases to ".png" and returns "image/png".
                    mtype = "image/png";
                    break;
                case ".pnm":
                    mtype = "application/x-portable-anymap";
                    break;
                // PowerPoint extensions ".pot", ".ppa", ".pps", ".ppt", ".ppz" and ".pwz" all
                // return "application/vnd.ms-powerpoint".
                case ".pot":
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".pov":
                    mtype = "model/x-pov";
                    break;
                case ".ppa":
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".ppm":
                    mtype = "image/x-portable-pixmap";
                    break;
                case ".pps":
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".ppt":
                    // "Deck.ppt" returns the type shared by this group. "Deck.pptx" ends in
                    // ".pptx", which no label matches, and returns "text/plain".
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".ppz":
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".pre":
                    mtype = "application/x-freelance";
                    break;
                case ".prt":
                    mtype = "application/pro_eng";
                    break;
                case ".ps":
                    mtype = "application/postscript";
                    break;
                case ".psd":
                    mtype = "application/octet-stream";
                    break;
                case ".pvu":
                    mtype = "paleovu/x-pv";
                    break;
                case ".pwz":
                    mtype = "application/vnd.ms-powerpoint";
                    break;
                case ".py":
                    mtype = "text/x-script.phyton";
                    break;
                case ".pyc":
                    mtype = "applicaiton/x-bytecode.python";
                    break;
                case ".qcp":
                    mtype = "audio/vnd.qcelp";
                    break;
                case ".qd3":
                    mtype = "x-world/x-3dmf";
                    break;
                case ".qd3d":
                    mtype = "x-world/x-3dmf";
                    break;
                case ".qif":
                    // ".qif", ".qti" and ".qtif" return the same "image/" type, while ".qt"
                    // returns a "video/" type.
                    mtype = "image/x-quicktime";
                    break;
                case ".qt":
                    mtype = "video/quicktime";
                    break;
                case ".qtc":
                    mtype = "video/x-qtc";
                    break;
                case ".qti":
                    mtype = "image/x-quicktime";
                    break;
                case ".qtif":
                    mtype = "image/x-quicktime";
                    break;
                // The RealAudio extensions ".ra", ".ram", ".rmm" and ".rmp" share
                // "audio/x-pn-realaudio". ".rpm" maps to a plugin audio type here, not to a
                // package type.
                case ".ra":
                    mtype = "audio/x-pn-realaudio";
                    break;
                case ".ram":
                    mtype = "audio/x-pn-realaudio";
                    break;
                case ".ras":
                    // ".ras" returns "application/x-cmu-raster", while ".rast" returns
                    // "image/cmu-raster".
                    mtype = "application/x-cmu-raster";
                    break;
                case ".rast":
                    mtype = "image/cmu-raster";
                    break;
                case ".rexx":
                    mtype = "text/x-script.rexx";
                    break;
                case ".rf":
                    mtype = "image/vnd.rn-realflash";
                    break;
                case ".rgb":
                    mtype = "image/x-rgb";
                    break;
                case ".rm":
                    // ".rm" returns its own "application/" type, separate from the "audio/" type
                    // shared by ".ra", ".ram", ".rmm" and ".rmp".
                    mtype = "application/vnd.rn-realmedia";
                    break;
                case ".rmi":
                    mtype = "audio/mid";
                    break;
                case ".rmm":
                    mtype = "audio/x-pn-realaudio";
                    break;
                case ".rmp":
                    mtype = "audio/x-pn-realaudio";
                    break;
                case ".rng":
                    mtype = "application/ringing-tones";
                    break;
                case ".rnx":
                    mtype = "application/vnd.rn-realplayer";
                    break;
                case ".roff":
                    mtype = "application/x-troff";
                    break;
                case ".rp":
                    mtype = "image/vnd.rn-realpix";
                    break;
                case ".rpm":
                    mtype = "audio/x-pn-realaudio-plugin";
                    break;
                // ".rt", ".rtf" and ".rtx" all return "text/richtext".
                case ".rt":
                    mtype = "text/richtext";
                    break;
                case ".rtf":
                    // "Notes.RTF" lowercases to ".rtf" and returns "text/richtext".
                    mtype = "text/richtext";
                    break;
                case ".rtx":
                    mtype = "text/richtext";
                    break;
                case ".rv":
                    mtype = "video/vnd.rn-realvideo";
                    break;
                case ".s":
                    mtype = "text/x-asm";
                    break;
                case ".s3m":
                    mtype = "audio/s3m";
                    break;
                case ".saveme":
                    mtype = "application/octet-stream";
                    break;
                case ".sbk":
                    mtype = "application/x-tbook";
                    break;
                case ".scm":
                    mtype = "application/x-lotusscreencam";
                    break;
                case ".sdml":
                    mtype = "text/plain";
                    break;
                case ".sdp":
                    mtype = "application/sdp";
                    break;
                case ".sdr":
                    mtype = "application/sounder";
                    break;
                case ".sea":
                    mtype = "application/sea";
                    break;
                case ".set":
                    mtype = "application/set";
                    break;
                case ".sgm":
                    // ".sgm" and ".sgml" both return "text/sgml".
                    mtype = "text/sgml";
                    break;
                case ".sgml":
                    mtype = "text/sgml";
                    break;
                case ".sh":
                    // ".sh" returns "application/x-sh" and ".shar" returns "application/x-shar".
                    mtype = "application/x-sh";
                    break;
                case ".shar":
                    mtype = "application/x-shar";
                    break;
                case ".shtml":
                    // ".shtml" is in the "text/html" group, while ".ssi" returns
                    // "text/x-server-parsed-html" instead.
                    mtype = "text/html";
                    break;
                case ".sid":
                    mtype = "audio/x-psid";
                    break;
                case ".sit":
                    mtype = "application/x-sit";
                    break;
                // ".skd", ".skm", ".skp" and ".skt" all map to "application/x-koan".
                case ".skd":
                    mtype = "application/x-koan";
                    break;
                case ".skm":
                    mtype = "application/x-koan";
                    break;
                case ".skp":
                    mtype = "application/x-koan";
                    break;
                case ".skt":
                    mtype = "application/x-koan";
                    break;
                case ".sl":
                    mtype = "application/x-seelogo";
                    break;
                case ".smi":
                    // ".smi" and ".smil" share "application/smil".
                    mtype = "application/smil";
                    break;
                case ".smil":
                    mtype = "application/smil";
                    break;
                case ".snd":
                    mtype = "audio/basic";
                    break;
                case ".sol":
                    mtype = "application/solids";
                    break;
                case ".spc":
                    mtype = "text/x-speech";
                    break;
                case ".spl":
                    mtype = "application/futuresplash";
                    break;
                case ".spr":
                    // ".spr" and ".sprite" share "application/x-sprite".
                    mtype = "application/x-sprite";
                    break;
                case ".sprite":
                    mtype = "application/x-sprite";
                    break;
                case ".src":
                    // ".src" and ".wsrc" share "application/x-wais-source".
                    mtype = "application/x-wais-source";
                    break;
                case ".ssi":
                    mtype = "text/x-server-parsed-html";
                    break;
                case ".ssm":
                    mtype = "application/streamingmedia";
                    break;
                case ".sst":
                    mtype = "application/vnd.ms-pki.certstore";
                    break;
                case ".step":
                    mtype = "application/step";
                    break;
                case ".stl":
                    mtype = "application/sla";
                    break;
                case ".stp":
                    mtype = "application/step";
                    break;
                case ".sv4cpio":
                    // ".sv4cpio", ".sv4crc" and ".cpio" return three different types.
                    mtype = "application/x-sv4cpio";
                    break;
                case ".sv4crc":
                    mtype = "application/x-sv4crc";
                    break;
                case ".svf":
                    mtype = "image/vnd.dwg";
                    break;
                case ".svr":
                    mtype = "application/x-world";
                    break;
                case ".swf":
                    mtype = "application/x-shockwave-flash";
                    break;
                case ".t":
                    mtype = "application/x-troff";
                    break;
                case ".talk":
                    // ".spc" and ".talk" share "text/x-speech".
                    mtype = "text/x-speech";
                    break;
                case ".tar":
                    mtype = "application/x-tar";
                    break;
                case ".tbk":
                    mtype = "application/toolbook";
                    break;
                case ".tcl":
                    mtype = "application/x-tcl";
                    break;
                case ".tcsh":
                    mtype = "text/x-script.tcsh";
                    break;
                case ".tex":
                    // ".tex" returns "application/x-tex", while ".texi" and ".texinfo" share
                    // "application/x-texinfo".
                    mtype = "application/x-tex";
                    break;
                case ".texi":
                    mtype = "application/x-texinfo";
                    break;
                case ".texinfo":
                    mtype = "application/x-texinfo";
                    break;
                case ".text":
                    mtype = "text/plain";
                    break;
                case ".tgz":
                    // "logs.tar.gz" ends in ".gz" and returns "application/x-gzip". "logs.tgz"
                    // lands here and returns "application/x-compressed".
                    mtype = "application/x-compressed";
                    break;
                // ".tif" and ".tiff" both map to "image/tiff".
                case ".tif":
                    mtype = "image/tiff";
                    break;
                case ".tiff":
                    mtype = "image/tiff";
                    break;
                case ".tr":
                    mtype = "application/x-troff";
                    break;
                case ".tsi":
                    mtype = "audio/tsp-audio";
                    break;
                case ".tsp":
                    mtype = "application/dsptype";
                    break;
                case ".tsv":
                    // ".tsv" returns "text/tab-separated-values". "data.csv" ends in ".csv", which
                    // no label matches, so it returns "text/plain".
                    mtype = "text/tab-separated-values";
                    break;
                case ".turbot":
                    mtype = "image/florian";
                    break;
                case ".txt":
                    // "README.TXT" lowercases to ".txt" and returns "text/plain". "README" with no
                    // dot reaches the default branch and also gets "text/plain", so the result
                    // cannot tell the two apart.
                    mtype = "text/plain";
                    break;
                case ".uil":
                    mtype = "text/x-uil";
                    break;
                // ".uni", ".unis", ".uri" and ".uris" all return "text/uri-list".
                case ".uni":
                    mtype = "text/uri-list";
                    break;
                case ".unis":
                    mtype = "text/uri-list";
                    break;
                case ".unv":
                    mtype = "application/i-deas";
                    break;
                case ".uri":
                    mtype = "text/uri-list";
                    break;
                case ".uris":
                    mtype = "text/uri-list";
                    break;
                case ".ustar":
                    mtype = "application/x-ustar";
                    break;
                case ".uu":
                    // ".uu" returns the generic binary type, while ".uue" returns
                    // "text/x-uuencode".
                    mtype = "application/octet-stream";
                    break;
                case ".uue":
                    mtype = "text/x-uuencode";
                    break;
                case ".vcd":
                    mtype = "application/x-cdlink";
                    break;
                case ".vcs":
                    mtype = "text/x-vcalendar";
                    break;
                case ".vda":
                    mtype = "application/vda";
                    break;
                case ".vdo":
                    mtype = "video/vdo";
                    break;
                case ".vew":
                    mtype = "application/groupwise";
                    break;
                case ".viv":
                    // ".viv" and ".vivo" share "video/vivo".
                    mtype = "video/vivo";
                    break;
                case ".vivo":
                    mtype = "video/vivo";
                    break;
                case ".vmd":
                    mtype = "application/vocaltec-media-desc";
                    break;
                case ".vmf":
                    mtype = "application/vocaltec-media-file";
                    break;
                case ".voc":
                    mtype = "audio/voc";
                    break;
                case ".vos":
                    mtype = "video/vosaic";
                    break;
                case ".vox":
                    mtype = "audio/voxware";
                    break;
                case ".vqe":
                    // ".vqe" and ".vql" share the "-plugin" type, while ".vqf" returns the type
                    // without "-plugin".
                    mtype = "audio/x-twinvq-plugin";
                    break;
                case ".vqf":
                    mtype = "audio/x-twinvq";
                    break;
                case ".vql":
                    mtype = "audio/x-twinvq-plugin";
                    break;
                case ".vrml":
                    mtype = "application/x-vrml";
                    break;
                case ".vrt":
                    mtype = "x-world/x-vrt";
                    break;
                // ".vsd", ".vst" and ".vsw" all map to "application/x-visio".
                case ".vsd":
                    mtype = "application/x-visio";
                    break;
                case ".vst":
                    mtype = "application/x-visio";
                    break;
                case ".vsw":
                    mtype = "application/x-visio";
                    break;
                case ".w60":
                    mtype = "application/wordperfect6.0";
                    break;
                case ".w61":
                    mtype = "application/wordperfect6.1";
                    break;
                case ".w6w":
                    mtype = "application/msword";
                    break;
                case ".wav":
                    // "Alert.WAV" lowercases to ".wav" and returns "audio/wav".
                    mtype = "audio/wav";
                    break;
                case ".wb1":
                    mtype = "application/x-qpro";
                    break;
                case ".wbmp":
                    mtype = "image/vnd.wap.wbmp";
                    break;
                case ".web":
                    mtype = "application/vnd.xara";
                    break;
                case ".wiz":
                    mtype = "application/msword";
                    break;
                case ".wk1":
                    mtype = "application/x-123";
                    break;
                case ".wmf":
                    mtype = "windows/metafile";
                    break;
                case ".wml":
                    // In the ".wml" family, ".wml" and ".wmls" get "text/" types, while ".wmlc"
                    // and ".wmlsc" get "application/" types.
                    mtype = "text/vnd.wap.wml";
                    break;
                case ".wmlc":
                    mtype = "application/vnd.wap.wmlc";
                    break;
                case ".wmls":
                    mtype = "text/vnd.wap.wmlscript";
                    break;
                case ".wmlsc":
                    mtype = "application/vnd.wap.wmlscriptc";
                    break;
                case ".word":
                    mtype = "application/msword";
                    break;
                // ".wp", ".wp5", ".wp6" and ".wpd" share "application/wordperfect". ".w60" and
                // ".w61" each have a versioned type.
                case ".wp":
                    mtype = "application/wordperfect";
                    break;
                case ".wp5":
                    mtype = "application/wordperfect";
                    break;
                case ".wp6":
                    mtype = "application/wordperfect";
                    break;
                case ".wpd":
                    mtype = "application/wordperfect";
                    break;
                case ".wq1":
                    mtype = "application/x-lotus";
                    break;
                case ".wri":
                    mtype = "application/mswrite";
                    break;
                case ".wrl":
                    // ".wrl" returns "application/x-world", the same as ".svr", while ".wrz"
                    // returns "x-world/x-vrml".
                    mtype = "application/x-world";
                    break;
                case ".wrz":
                    mtype = "x-world/x-vrml";
                    break;
                case ".wsc":
                    mtype = "text/scriplet";
                    break;
                case ".wsrc":
                    mtype = "application/x-wais-source";
                    break;
                case ".wtk":
                    mtype = "application/x-wintalk";
                    break;
                case ".xbm":
                    mtype = "image/x-xbitmap";
                    break;
                case ".xdr":
                    // ".xdr" and ".xsr" return two different "video/x-amt-" types.
                    mtype = "video/x-amt-demorun";
                    break;
                case ".xgz":
                    // ".xgz" returns "xgl/drawing" and ".xmz" returns "xgl/movie".
                    mtype = "xgl/drawing";
                    break;
                case ".xif":
                    mtype = "image/vnd.xiff";
                    break;
                // ".xl" returns "application/excel". The other spreadsheet extensions from ".xla"
                // to ".xlw" return "application/vnd.ms-excel".
                case ".xl":
                    mtype = "application/excel";
                    break;
                case ".xla":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlb":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlc":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xld":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlk":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xll":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlm":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xls":
                    // "Budget.xls" returns the spreadsheet type of this group. "Budget.xlsx" ends
                    // in ".xlsx", which no label matches, and returns "text/plain".
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlt":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlv":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xlw":
                    mtype = "application/vnd.ms-excel";
                    break;
                case ".xm":
                    mtype = "audio/xm";
                    break;
                case ".xml":
                    // "feed.XML" lowercases to ".xml" and returns "application/xml", not a "text/"
                    // type.
                    mtype = "application/xml";
                    break;
                case ".xmz":
                    mtype = "xgl/movie";
                    break;
                case ".xpix":
                    mtype = "application/x-vnd.ls-xpix";
                    break;
                case ".xpm":
                    mtype = "image/xpm";
                    break;
                // ".x-png" is matched as one extension and gives the same type as ".png".
                case ".x-png":
                    mtype = "image/png";
                    break;
                case ".xsr":
                    mtype = "video/x-amt-showrun";
                    break;
                case ".xwd":
                    mtype = "image/x-xwd";
                    break;
                case ".xyz":
                    // ".xyz" and ".pdb" share "chemical/x-pdb".
                    mtype = "chemical/x-pdb";
                    break;
                case ".z":
                    // "data.Z" lowercases to ".z" and returns "application/x-compressed", the same
                    // result as ".tgz".
                    mtype = "application/x-compressed";
                    break;
                case ".zip":
                    // "bundle.ZIP" lowercases to ".zip" and returns "application/zip". ".zoo",
                    // just below, returns the generic binary type.
                    mtype = "application/zip";
                    break;
                case ".zoo":
                    mtype = "application/octet-stream";
                    break;
                case ".zsh":
                    mtype = "text/x-script.zsh";
                    break;
                // This is the result for every extension not listed above, including a name with
                // no extension. Changing it also changes the fallback that MimeType uses on
                // non-x86 machines.
                default:
                    // The switch compares the whole lowercased string, so an extension with extra
                    // characters lands here too. For example, "notes.txt~" gives ".txt~" and gets
                    // this value, not the ".txt" entry.
                    mtype = "text/plain";
                    break;
            }
            // Every branch, including default, ends in break, so control always reaches this
            // single return with mtype set by the one branch that matched.
            return mtype;
        }

        /// <summary>
        /// Looks up the content type from the registry on x86 machines and from the built-in table
        /// on every other architecture. The two paths can differ. On x86, an extension with no
        /// registry entry returns this method's own initial value, and the table is not consulted.
        /// Elsewhere an unknown extension returns the table's "text/plain".
        /// </summary>
        public static string MimeType(this FileInfo instance)
        {
            // This value is returned only on the x86 path, when the extension has no registry key
            // or the key has no "Content Type" value. The non-x86 path always overwrites it.
            string mtype = "application/octet-stream";
            // Lowercased the same way as in MimeTypeFromExtension. That method lowercases its own
            // input again, so this value is used only for the registry lookup.
            string ext = Path.GetExtension(instance.Name).ToLower();
            // Only the value x86 selects the registry lookup. Every other value of
            // NativeArchitecture takes the table branch, and the check runs again on each call
            // because nothing is cached. When OpenSubKey returns null, the using statement calls
            // no Dispose, and the null check keeps the initial value.
            if (Foundation.SystemLayer.Processor.NativeArchitecture == Foundation.SystemLayer.ProcessorArchType.x86)
            {
                // HKEY_CLASSES_ROOT holds one subkey per extension, named with the leading dot, so
                // ext can be passed unchanged. OpenSubKey returns null when no such key exists.
                using (Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext))
                if (RegKey != null)
                {
                    // A key can exist without a "Content Type" value. This check keeps the default
                    // instead of calling ToString on null.
                    if (RegKey.GetValue("Content Type") != null)
                    {
                        // GetValue reads the value a second time here, after the null check.
                        // ToString turns the returned object into the result, and a value stored
                        // as a string comes back unchanged.
                        mtype = RegKey.GetValue("Content Type").ToString();
                    }
                }
            }
            else
            {
                // Non-x86 machines never read the registry, so the result depends only on the
                // table and is the same on every such machine.
                mtype = MimeTypeFromExtension(instance);
            }

            // Worked difference: for "notes.unknownext", the x86 path finds no registry key and
            // returns "application/octet-stream". On any other architecture, the table's default
            // branch gives "text/plain" for the same name.
            return mtype;
        }
    }
}
