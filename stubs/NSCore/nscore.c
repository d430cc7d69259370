/*
 * NSCore.dll stand-in.
 *
 * A plain stand-in for the native numerical engine NSCore.dll (a Fortran
 * library), which is not in the source. It exports the entries the C# side
 * declares in NetSTORMEngine/src/Win32API.cs (cdecl), computes nothing,
 * and only writes a note line into each output file its callers open after
 * the call. Build: gcc -shared -fPIC -o NSCore.dll nscore.c
 *
 * Strings come with explicit lengths (the trailing ints), counted in C#
 * chars (UTF-16 units) while the text arrives as UTF-8, so arg() counts
 * units, not bytes, and also stops at a NUL. '\' in paths becomes '/'.
 */
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXP 4096

typedef void (*progress_cb)(const char *);

/* Copy string p of n C# chars into buf, NUL-terminated, '\' -> '/'. */
static char *arg(char *buf, const char *p, int n)
{
    int i = 0, u = 0;

    for (; p && p[i] && i < MAXP - 1; i++) {
        unsigned char c = p[i];
        if ((c & 0xC0) != 0x80) {          /* first byte of a character */
            if (u >= n)
                break;
            u += c >= 0xF0 ? 2 : 1;        /* 4-byte UTF-8 = surrogate pair */
        }
        buf[i] = c == '\\' ? '/' : c;
    }
    buf[i] = 0;
    return buf;
}

/* dir + name, with one '/' between them. */
static char *join(char *buf, const char *dir, const char *name)
{
    size_t n = strlen(dir);
    snprintf(buf, MAXP, "%s%s%s", dir, n && dir[n - 1] == '/' ? "" : "/", name);
    return buf;
}

/* Write one note line into path (replacing it). */
static void note(const char *path, const char *fmt, ...)
{
    va_list ap;
    FILE *f = fopen(path, "w");

    if (!f) {
        fprintf(stderr, "NSCore stand-in: cannot write %s\n", path);
        return;
    }
    fputs("NSCore stand-in: ", f);
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

EXPORT void FSOD(const char *in, const char *out, const char *param, int lin, int lout, int lparam)
{
    char i[MAXP], o[MAXP], p[MAXP];
    arg(i, in, lin); arg(o, out, lout); arg(p, param, lparam);
    note(o, "FSOD(in=%s, out=%s, param=%s)", i, o, p);
}

/* Output folder: <base>PRC.dat; .dly input also <base>TEM.dat, <base>ALL.csv. */
EXPORT void PRECIPDAT(const char *in, const char *outdir, const char *flags, progress_cb cb,
                      int lin, int lout, int lflags)
{
    char i[MAXP], d[MAXP], fl[MAXP], base[MAXP], name[MAXP], path[MAXP], msg[4 * MAXP];
    char *s, *dot;
    int dly;

    arg(i, in, lin); arg(d, outdir, lout); arg(fl, flags, lflags);
    if (cb)
        cb("NSCore stand-in: PRECIPDAT");
    snprintf(msg, sizeof msg, "PRECIPDAT(in=%s, outdir=%s, flags=%s)", i, d, fl);
    s = strrchr(i, '/');
    strcpy(base, s ? s + 1 : i);
    dot = strrchr(base, '.');
    dly = dot && !strcasecmp(dot, ".dly");
    if (dot)
        *dot = 0;
    snprintf(name, sizeof name, "%sPRC.dat", base);
    note(join(path, d, name), "%s", msg);
    if (dly) {
        snprintf(name, sizeof name, "%sTEM.dat", base);
        note(join(path, d, name), "%s", msg);
        snprintf(name, sizeof name, "%sALL.csv", base);
        note(join(path, d, name), "%s", msg);
    }
    note(fl, "%s", msg);
}

EXPORT void TMPRDAT(const char *minf, const char *maxf, const char *flags, const char *out,
                    int lmin, int lmax, int lflags, int lout)
{
    char a[MAXP], b[MAXP], fl[MAXP], o[MAXP];
    arg(a, minf, lmin); arg(b, maxf, lmax); arg(fl, flags, lflags); arg(o, out, lout);
    note(o, "TMPRDAT(min=%s, max=%s, flags=%s, out=%s)", a, b, fl, o);
    note(fl, "TMPRDAT(min=%s, max=%s, flags=%s, out=%s)", a, b, fl, o);
}

EXPORT void UCARTD14(const char *in, const char *out, int *station, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "UCARTD14(in=%s, out=%s, station=%d)", i, o, *station);
}

/* The last int is the length of param (the caller passes 4). */
EXPORT void UCARTD3280(const char *in, const char *out, const char *param, int *station,
                       int lin, int lout, int lparam)
{
    char i[MAXP], o[MAXP], p[MAXP];
    arg(i, in, lin); arg(o, out, lout); arg(p, param, lparam);
    note(o, "UCARTD3280(in=%s, out=%s, param=%s, station=%d)", i, o, p, *station);
}

/* Output folder: <state>monthly.txt and <state>annual.txt. */
EXPORT void HCNMONTHLY(const char *dat, const char *state, const char *tag, const char *outdir,
                       int ldat, int lstate, int ltag, int lout)
{
    char i[MAXP], st[MAXP], t[MAXP], d[MAXP], name[MAXP], path[MAXP], msg[4 * MAXP];
    arg(i, dat, ldat); arg(st, state, lstate); arg(t, tag, ltag); arg(d, outdir, lout);
    snprintf(msg, sizeof msg, "HCNMONTHLY(in=%s, state=%s, type=%s, outdir=%s)", i, st, t, d);
    snprintf(name, sizeof name, "%smonthly.txt", st);
    note(join(path, d, name), "%s", msg);
    snprintf(name, sizeof name, "%sannual.txt", st);
    note(join(path, d, name), "%s", msg);
}

EXPORT void RAINTOT(const char *in, const char *out, const char *month, int lin, int lout, int lmonth)
{
    char i[MAXP], o[MAXP], m[MAXP];
    arg(i, in, lin); arg(o, out, lout); arg(m, month, lmonth);
    note(o, "RAINTOT(in=%s, out=%s, month=%s)", i, o, m);
    note(m, "RAINTOT(in=%s, out=%s, month=%s)", i, o, m);
}

EXPORT void FILTRAIN(const char *in, const char *out, int *filtmin, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "FILTRAIN(in=%s, out=%s, FiltMin=%d)", i, o, *filtmin);
}

/* Order as called from frmTransformDisAgg.cs (ref format added after the scale factor). */
EXPORT void DISAGG(const char *in, const char *out, int *type, int *timeres, int *raintype,
                   int *srcres, float *scale, int *format, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "DISAGG(in=%s, out=%s, DisAggType=%d, TimeRes=%d, RainResType=%d, SourceRes=%d, "
         "ScaleFactor=%g, format=%d)", i, o, *type, *timeres, *raintype, *srcres, *scale, *format);
}

EXPORT void PADZEROES(const char *in, const char *out, int *step, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "PADZEROES(in=%s, out=%s, TimeStep=%d)", i, o, *step);
}

/* Output folder: melt.dat and snowpack.dat. */
EXPORT void RAINTOSNOW(float *melt, int *basetemp, int *deftemp, const char *precip, const char *temp,
                       const char *outdir, int lprecip, int ltemp, int lout)
{
    char p[MAXP], t[MAXP], d[MAXP], path[MAXP], msg[4 * MAXP];
    arg(p, precip, lprecip); arg(t, temp, ltemp); arg(d, outdir, lout);
    snprintf(msg, sizeof msg, "RAINTOSNOW(MeltCoeff=%g, BaseTemp=%d, defTemp=%d, precip=%s, "
             "temp=%s, outdir=%s)", *melt, *basetemp, *deftemp, p, t, d);
    note(join(path, d, "melt.dat"), "%s", msg);
    note(join(path, d, "snowpack.dat"), "%s", msg);
}

EXPORT void CENSORBYTEMP(const char *temp, const char *precip, const char *out, int *param,
                         int *thresh, int ltemp, int lprecip, int lout)
{
    char t[MAXP], p[MAXP], o[MAXP];
    arg(t, temp, ltemp); arg(p, precip, lprecip); arg(o, out, lout);
    note(o, "CENSORBYTEMP(temp=%s, precip=%s, out=%s, TempParam=%d, ThreshTemp=%d)",
         t, p, o, *param, *thresh);
}

EXPORT void GETGEV(const char *in, const char *out, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "GETGEV(in=%s, out=%s)", i, o);
}

EXPORT void STOREFRONT(const char *in, const char *out, float *acres, float *ds, float *evap,
                       float *gap, float *coeff, float *treat, float *bypass, float *dwf,
                       float *storage, float *ffint, float *toc, float *ksat, int *metric,
                       int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "STOREFRONT(in=%s, out=%s, Acres=%g, Ds=%g, Evap=%g, Gap=%g, Coeff=%g, Treat=%g, "
         "Bypass=%g, DWF=%g, Storage=%g, FFint=%g, Toc=%g, KSat=%g, Metric=%d)",
         i, o, *acres, *ds, *evap, *gap, *coeff, *treat, *bypass, *dwf, *storage, *ffint,
         *toc, *ksat, *metric);
}

EXPORT void OPTITREAT(const char *in, const char *out, float *acres, float *coeff, float *treat,
                      float *dwf, float *storage, float *ds, float *evap, float *gap, float *ffint,
                      float *toc, float *target, int *changeparam, int *targetcond, float *ksat,
                      int *metric, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "OPTITREAT(in=%s, out=%s, Acres=%g, Coeff=%g, Treat=%g, DWF=%g, Storage=%g, Ds=%g, "
         "Evap=%g, Gap=%g, FFint=%g, Toc=%g, TargetValue=%g, ChangeParam=%d, TargetCondition=%d, "
         "KSat=%g, Metric=%d)", i, o, *acres, *coeff, *treat, *dwf, *storage, *ds, *evap, *gap,
         *ffint, *toc, *target, *changeparam, *targetcond, *ksat, *metric);
}

EXPORT void CURVEGEN(const char *in, const char *out, float *acres, float *coeff, float *treat,
                     float *dwf, float *storage, float *ds, float *evap, float *gap, float *ffint,
                     float *toc, int *itmax, float *temax, float *tfactor, float *sfactor,
                     float *ksat, int *metric, int lin, int lout)
{
    char i[MAXP], o[MAXP];
    arg(i, in, lin); arg(o, out, lout);
    note(o, "CURVEGEN(in=%s, out=%s, Acres=%g, Coeff=%g, Treat=%g, DWF=%g, Storage=%g, Ds=%g, "
         "Evap=%g, Gap=%g, FFint=%g, Toc=%g, ItMax=%d, TEMax=%g, TFactor=%g, SFactor=%g, "
         "KSat=%g, Metric=%d)", i, o, *acres, *coeff, *treat, *dwf, *storage, *ds, *evap, *gap,
         *ffint, *toc, *itmax, *temax, *tfactor, *sfactor, *ksat, *metric);
}

/* Output folder: Junction.txt and Conduit.txt. Returns 0 (the caller ignores it). */
EXPORT long long READSWMM5(const char *list, const char *outfiles, const char *outdir, int *overwrite,
                           progress_cb cb, int llist, int lfiles, int lout)
{
    char l[MAXP], f[MAXP], d[MAXP], path[MAXP], msg[4 * MAXP];
    arg(l, list, llist); arg(f, outfiles, lfiles); arg(d, outdir, lout);
    if (cb)
        cb("NSCore stand-in: READSWMM5");
    snprintf(msg, sizeof msg, "READSWMM5(list=%s, files=%s, outdir=%s, Overwrite=%d)",
             l, f, d, *overwrite);
    note(join(path, d, "Junction.txt"), "%s", msg);
    note(join(path, d, "Conduit.txt"), "%s", msg);
    return 0;
}
