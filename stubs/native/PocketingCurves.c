/* Stand-in for the native pocketing-curves library that PockettingLib imports (ortho-line trimming and offset loops). */
#include <math.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double p[3]; double u[2]; double len; } OLine;            /* base point, unit direction, trimmed length */
typedef struct { OLine *l; int n, cap; double ds, tol, rmax; } Boundary;
typedef struct { double *x; int n, cap; int closed; } Loop;                 /* x holds n points of 3 doubles */

static Boundary *bnd; static int nbnd, cbnd;
static Loop *loops; static int nloops, cloops;

static void *grow(void *a, int *cap, int need, size_t size)
{
    if (need <= *cap) return a;
    *cap = *cap ? *cap * 2 : 16;
    if (*cap < need) *cap = need;
    return realloc(a, (size_t)*cap * size);
}

static void loop_add(Loop *lp, const double *q, double tol)
{
    if (lp->n > 0) {
        const double *e = lp->x + 3 * (lp->n - 1);
        if (hypot(q[0] - e[0], q[1] - e[1]) <= tol) return;                 /* no zero-length segments */
    }
    lp->x = grow(lp->x, &lp->cap, 3 * (lp->n + 1), sizeof(double));
    memcpy(lp->x + 3 * lp->n, q, 3 * sizeof(double));
    lp->n++;
}

static void loop_close(Loop *lp, double tol)
{
    double q[3];
    if (lp->n < 3) return;
    memcpy(q, lp->x, sizeof q);
    if (hypot(q[0] - lp->x[3 * lp->n - 3], q[1] - lp->x[3 * lp->n - 2]) <= tol) lp->n--;  /* avoid a doubled end */
    loop_add(lp, q, -1.0);
    lp->closed = 1;
}

static void free_loops(Loop *a, int n)
{
    for (int i = 0; i < n; i++) free(a[i].x);
    free(a);
}

void ClearCurves(void)
{
    for (int i = 0; i < nbnd; i++) free(bnd[i].l);
    free(bnd); bnd = NULL; nbnd = cbnd = 0;
    free_loops(loops, nloops); loops = NULL; nloops = cloops = 0;
}

int Count(void) { return nbnd; }

int NewCurve(double stepdist, double tolerance, double maxradius)
{
    bnd = grow(bnd, &cbnd, nbnd + 1, sizeof(Boundary));
    memset(&bnd[nbnd], 0, sizeof(Boundary));
    bnd[nbnd].ds = stepdist;
    bnd[nbnd].tol = tolerance;
    bnd[nbnd].rmax = maxradius;
    return nbnd++;
}

void AddOrthoLine(int index, const double *p, const double *v)
{
    if (index < 0 || index >= nbnd) return;
    Boundary *b = &bnd[index];
    double m = hypot(v[0], v[1]);
    if (m <= 0.0) return;
    b->l = grow(b->l, &b->cap, b->n + 1, sizeof(OLine));
    OLine *o = &b->l[b->n++];
    memcpy(o->p, p, 3 * sizeof(double));
    o->u[0] = v[0] / m;
    o->u[1] = v[1] / m;
    o->len = b->rmax;
}

/* Smallest distance from (x,y) to any line base point, i.e. to the sampled boundaries. */
static double clearance(double x, double y)
{
    double c = HUGE_VAL;
    for (int i = 0; i < nbnd; i++)
        for (int k = 0; k < bnd[i].n; k++) {
            double d = hypot(x - bnd[i].l[k].p[0], y - bnd[i].l[k].p[1]);
            if (d < c) c = d;
        }
    return c;
}

/* A straight connection a-b belongs to the offset-d loop when it keeps (about) distance d from the boundaries. */
static int bridge_ok(const double *a, const double *b, double d, double ds)
{
    double L = hypot(b[0] - a[0], b[1] - a[1]);
    int n = (int)(L / ds) + 1;
    for (int k = 1; k < n; k++) {
        double t = (double)k / n;
        if (clearance(a[0] + t * (b[0] - a[0]), a[1] + t * (b[1] - a[1])) < d - 0.5 * ds) return 0;
    }
    return 1;
}

/* Each line ends where its point becomes as close to another base point q as to its own base p
   (the centre of the largest circle touching the boundary at p); two crossing lines meet there. */
static void trim_lines(void)
{
    for (int i = 0; i < nbnd; i++)
        for (int k = 0; k < bnd[i].n; k++) {
            OLine *o = &bnd[i].l[k];
            double t = bnd[i].rmax;
            for (int j = 0; j < nbnd; j++)
                for (int m = 0; m < bnd[j].n; m++) {
                    double dx = bnd[j].l[m].p[0] - o->p[0], dy = bnd[j].l[m].p[1] - o->p[1];
                    double dd = dx * dx + dy * dy, h = o->u[0] * dx + o->u[1] * dy;
                    if (dd <= bnd[i].tol * bnd[i].tol || h <= 1e-12 * sqrt(dd)) continue;
                    if (dd / (2.0 * h) < t) t = dd / (2.0 * h);
                }
            o->len = t;
        }
}

static void point_at(const OLine *o, double d, double *q)
{
    q[0] = o->p[0] + d * o->u[0];
    q[1] = o->p[1] + d * o->u[1];
    q[2] = o->p[2];
}

/* Runs of boundary bi at offset d: the points of consecutive lines that reach d; a skipped line ends a run. */
static void boundary_runs(int bi, double d, Loop **runs, int *nr, int *cr)
{
    Boundary *b = &bnd[bi];
    int k0 = 0, all = 1;
    double q[3];
    for (int k = 0; k < b->n; k++)
        if (b->l[k].len < d) { k0 = k; all = 0; break; }
    Loop *lp = NULL;
    for (int s = 1; s <= b->n; s++) {                                    /* start after a skipped line */
        const OLine *o = &b->l[(k0 + s) % b->n];
        if (o->len < d) { lp = NULL; continue; }
        if (!lp) {
            *runs = grow(*runs, cr, *nr + 1, sizeof(Loop));
            lp = &(*runs)[(*nr)++];
            memset(lp, 0, sizeof *lp);
        }
        point_at(o, d, q);
        loop_add(lp, q, b->tol);
    }
    if (all && lp) loop_close(lp, b->tol);                              /* went around the whole boundary */
}

static Loop *new_loop(void)
{
    loops = grow(loops, &cloops, nloops + 1, sizeof(Loop));
    memset(&loops[nloops], 0, sizeof(Loop));
    return &loops[nloops++];
}

/* Open runs (of any boundaries) are chained, end to nearest start, while the connection keeps distance d. */
static void offset_loops(double d, double ds, double tol)
{
    Loop *runs = NULL;
    int nr = 0, cr = 0;
    for (int i = 0; i < nbnd; i++) boundary_runs(i, d, &runs, &nr, &cr);
    char *used = calloc((size_t)nr + 1, 1);
    for (int r = 0; r < nr; r++) {
        if (used[r] || runs[r].n < 1) continue;
        used[r] = 1;
        Loop *lp = new_loop();
        for (int k = 0; k < runs[r].n; k++) loop_add(lp, runs[r].x + 3 * k, tol);
        if (runs[r].closed) { lp->closed = 1; continue; }
        for (;;) {
            const double *e = lp->x + 3 * (lp->n - 1);
            double best = hypot(lp->x[0] - e[0], lp->x[1] - e[1]);
            int bs = -1;
            for (int s = 0; s < nr; s++) {
                if (used[s] || runs[s].closed || runs[s].n < 1) continue;
                double dist = hypot(runs[s].x[0] - e[0], runs[s].x[1] - e[1]);
                if (dist < best) { best = dist; bs = s; }
            }
            if (bs < 0) {
                if (bridge_ok(e, lp->x, d, ds)) loop_close(lp, tol);
                break;
            }
            if (!bridge_ok(e, runs[bs].x, d, ds)) break;
            used[bs] = 1;
            for (int k = 0; k < runs[bs].n; k++) loop_add(lp, runs[bs].x + 3 * k, tol);
        }
        if (lp->n < 2) { free(lp->x); nloops--; }
    }
    free(used);
    free_loops(runs, nr);
}

void TrimCurves(double cutterradius, double stepover)
{
    double maxlen = 0.0, ds = HUGE_VAL, tol = HUGE_VAL;
    free_loops(loops, nloops); loops = NULL; nloops = cloops = 0;
    trim_lines();
    for (int i = 0; i < nbnd; i++) {
        if (bnd[i].n == 0) continue;
        if (bnd[i].ds < ds) ds = bnd[i].ds;
        if (bnd[i].tol < tol) tol = bnd[i].tol;
        for (int k = 0; k < bnd[i].n; k++)
            if (bnd[i].l[k].len > maxlen) maxlen = bnd[i].l[k].len;
    }
    for (int k = 0;; k++) {
        double d = cutterradius + k * stepover;
        if (d > maxlen) break;
        offset_loops(d, ds, tol);
        if (stepover <= 0.0) break;
    }
}

int NLines(int ci) { return ci >= 0 && ci < nbnd ? bnd[ci].n : 0; }

int GetLine(int ci, int li, double *x1, double *y1, double *z1, double *x2, double *y2)
{
    *x1 = *y1 = *z1 = *x2 = *y2 = 0.0;
    if (ci < 0 || ci >= nbnd || li < 0 || li >= bnd[ci].n) return 0;
    const OLine *o = &bnd[ci].l[li];
    *x1 = o->p[0]; *y1 = o->p[1]; *z1 = o->p[2];
    *x2 = o->p[0] + o->len * o->u[0];
    *y2 = o->p[1] + o->len * o->u[1];
    return 1;
}

int GetNCncCurves(void) { return nloops; }

int GetNCncPoints(int ci) { return ci >= 0 && ci < nloops ? loops[ci].n : 0; }

int GetCncPoint(int ci, int pi, double *x, double *y, double *z)
{
    *x = *y = *z = 0.0;
    if (ci < 0 || ci >= nloops || pi < 0 || pi >= loops[ci].n) return 0;
    *x = loops[ci].x[3 * pi];
    *y = loops[ci].x[3 * pi + 1];
    *z = loops[ci].x[3 * pi + 2];
    return 1;
}
