/* Stand-in for the native trochoidal-curves library that TrochoidalLib imports (medial-axis centre paths, trochoid arcs). */
#include <math.h>
#include <stdlib.h>
#include <string.h>

/* base point, unit XY direction, max and trimmed length, distance to the base point that trimmed it */
typedef struct { double p[3]; double u[2]; double r, rho, gap; } TLine;
typedef struct { TLine *l; int n, cap; } Boundary;
typedef struct { double x, y, z, rho, px, py; int run; } MPoint;             /* medial point, inscribed radius, base point */
typedef struct { double *x, *y, *z, *rho, *s; int n, group; } Path;          /* centre path, s = length from its start */

static Boundary *bnd; static int nbnd, cbnd;
static Path *paths; static int npaths, cpaths;
static int *order, ngroups, *gfirst, *gcount;                                 /* paths of group g: order[gfirst[g]..] */
static double step = 0.5, rcut, level;
static int haslevel;

static void *grow(void *a, int *cap, int need, size_t size)
{
    if (need <= *cap) return a;
    *cap = *cap ? *cap * 2 : 16;
    if (*cap < need) *cap = need;
    return realloc(a, (size_t)*cap * size);
}

static void free_paths(void)
{
    for (int i = 0; i < npaths; i++) {
        free(paths[i].x); free(paths[i].y); free(paths[i].z); free(paths[i].rho); free(paths[i].s);
    }
    free(paths); paths = NULL; npaths = cpaths = 0;
    free(order); free(gfirst); free(gcount); order = gfirst = gcount = NULL; ngroups = 0;
}

/* Exported functions call only static ones, so that same-named exports of other libraries cannot stand in. */
static void clear_curves(void)
{
    for (int i = 0; i < nbnd; i++) free(bnd[i].l);
    free(bnd); bnd = NULL; nbnd = cbnd = 0;
    free_paths();
}

void ClearCurves(void) { clear_curves(); }

void Init(double stepdist)
{
    clear_curves();
    if (stepdist > 0) step = stepdist;
    haslevel = 0;
}

void Close(void)
{
    clear_curves();
    haslevel = 0;
}

int CurveCount(void) { return nbnd; }

static int new_curve(void)
{
    bnd = grow(bnd, &cbnd, nbnd + 1, sizeof(Boundary));
    memset(&bnd[nbnd], 0, sizeof(Boundary));
    return nbnd++;
}

int NewCurve(void) { return new_curve(); }

/* Line from p along v into the material, at most r long. */
void AddOrthoLine(int index, double *p, double *v, double r)
{
    if (index < 0) return;
    while (nbnd <= index) new_curve();
    Boundary *b = &bnd[index];
    b->l = grow(b->l, &b->cap, b->n + 1, sizeof(TLine));
    TLine *l = &b->l[b->n++];
    double len = hypot(v[0], v[1]);
    memcpy(l->p, p, sizeof l->p);
    l->u[0] = len > 0 ? v[0] / len : 0;
    l->u[1] = len > 0 ? v[1] / len : 0;
    l->r = len > 0 ? r : 0;
    l->rho = l->r;
    l->gap = 1e300;
}

void SetLevel(double z)
{
    level = z;
    haslevel = 1;
}

static double seg_dist(double x, double y, const MPoint *a, const MPoint *b)
{
    double dx = b->x - a->x, dy = b->y - a->y, dd = dx * dx + dy * dy;
    double t = dd > 0 ? ((x - a->x) * dx + (y - a->y) * dy) / dd : 0;
    if (t < 0) t = 0;
    if (t > 1) t = 1;
    return hypot(a->x + t * dx - x, a->y + t * dy - y);
}

/* A medial point is already on a path when it lies within step of a path found before that comes from base points
   on another part of the boundary (the other side of the same piece of medial axis). */
static int covered(const MPoint *mp, int n, double x, double y, double px, double py)
{
    for (int i = 0; i < n; i++) {
        const MPoint *b = (i + 1 < n && mp[i + 1].run == mp[i].run) ? &mp[i + 1] : &mp[i];
        if (seg_dist(x, y, &mp[i], b) < step && hypot(px - mp[i].px, py - mp[i].py) > 2 * step
            && hypot(px - b->px, py - b->py) > 2 * step) return 1;
    }
    return 0;
}

static void add_path(const MPoint *a, int n, int reverse)
{
    double len = 0;
    for (int i = 1; i < n; i++) len += hypot(a[i].x - a[i - 1].x, a[i].y - a[i - 1].y);
    if (n < 2 || len < step) return;
    paths = grow(paths, &cpaths, npaths + 1, sizeof(Path));
    Path *p = &paths[npaths++];
    p->n = n; p->group = -1;
    p->x = malloc(n * sizeof(double)); p->y = malloc(n * sizeof(double)); p->z = malloc(n * sizeof(double));
    p->rho = malloc(n * sizeof(double)); p->s = malloc(n * sizeof(double));
    for (int i = 0; i < n; i++) {
        const MPoint *q = &a[reverse ? n - 1 - i : i];
        p->x[i] = q->x; p->y[i] = q->y; p->z[i] = q->z; p->rho[i] = q->rho;
        p->s[i] = i ? p->s[i - 1] + hypot(p->x[i] - p->x[i - 1], p->y[i] - p->y[i - 1]) : 0;
    }
}

/* One run of medial points becomes paths: split where it turns by more than 60 degrees, then at its widest
   point, so that every path runs from wide to narrow (the part before the widest point is reversed). */
static void run_to_paths(const MPoint *a, int n)
{
    int k0 = 0;
    for (int k = 1; k < n; k++) {
        int cut = k == n - 1;
        if (!cut) {
            double ux = a[k].x - a[k - 1].x, uy = a[k].y - a[k - 1].y, vx = a[k + 1].x - a[k].x, vy = a[k + 1].y - a[k].y;
            cut = ux * vx + uy * vy < 0.5 * hypot(ux, uy) * hypot(vx, vy);
        }
        if (!cut) continue;
        double mx = a[k0].rho;
        int m = k0;
        for (int i = k0; i <= k; i++) if (a[i].rho > mx) mx = a[i].rho;
        while (a[m].rho < mx - 0.5 * step) m++;
        add_path(a + k0, m - k0 + 1, 1);
        add_path(a + m, k - m + 1, 0);
        k0 = k;
    }
}

static int find(int *up, int i) { while (up[i] != i) i = up[i] = up[up[i]]; return i; }

static double path_dist(const Path *p, double x, double y)
{
    double d = 1e300;
    for (int i = 0; i + 1 < p->n; i++) {
        MPoint a = { p->x[i], p->y[i] }, b = { p->x[i + 1], p->y[i + 1] };
        double e = seg_dist(x, y, &a, &b);
        if (e < d) d = e;
    }
    return d;
}

/* Groups: paths that touch (an end within 3 steps of another path) are one group. */
static void make_groups(void)
{
    int *up = malloc((npaths + 1) * sizeof(int));
    for (int i = 0; i < npaths; i++) up[i] = i;
    for (int i = 0; i < npaths; i++)
        for (int j = 0; j < npaths; j++) {
            Path *p = &paths[i];
            if (i == j || find(up, i) == find(up, j)) continue;
            if (path_dist(&paths[j], p->x[0], p->y[0]) < 3 * step || path_dist(&paths[j], p->x[p->n - 1], p->y[p->n - 1]) < 3 * step)
                up[find(up, i)] = find(up, j);
        }
    order = malloc((npaths + 1) * sizeof(int));
    gfirst = malloc((npaths + 1) * sizeof(int));
    gcount = malloc((npaths + 1) * sizeof(int));
    int k = 0;
    for (int i = 0; i < npaths; i++) {
        if (paths[i].group >= 0) continue;
        gfirst[ngroups] = k;
        for (int j = i; j < npaths; j++)
            if (paths[j].group < 0 && find(up, j) == find(up, i)) { paths[j].group = ngroups; order[k++] = j; }
        gcount[ngroups] = k - gfirst[ngroups];
        ngroups++;
    }
    free(up);
}

/* Trims the lines against each other (a disc touching a line's base point grows along the line until it reaches
   another base point; its centre is on the medial axis, its radius rho is the largest inscribed circle there).
   Walking each boundary in order, the medial points where rho > cutter radius that are not on a path yet form
   runs, and the runs become the centre paths. */
void TrimCurves(double cutterradius)
{
    int n = 0, k = 0, nmp = 0, cmp = 0, open = 0;
    TLine **all;
    MPoint *mp = NULL;
    rcut = cutterradius;
    free_paths();
    for (int i = 0; i < nbnd; i++) n += bnd[i].n;
    all = malloc((n ? n : 1) * sizeof(TLine *));
    for (int i = 0; i < nbnd; i++)
        for (int j = 0; j < bnd[i].n; j++) all[k++] = &bnd[i].l[j];
    for (int i = 0; i < n; i++) {
        TLine *a = all[i];
        double r = a->r, gap = 1e300;
        for (int j = 0; j < n && r > 0; j++) {
            double wx = all[j]->p[0] - a->p[0], wy = all[j]->p[1] - a->p[1];
            double ww = wx * wx + wy * wy, uw = a->u[0] * wx + a->u[1] * wy;
            if (ww < 1e-18 || uw <= 0 || ww >= 2 * r * uw) continue;
            r = ww / (2 * uw);
            gap = sqrt(ww);
        }
        a->rho = r;
        a->gap = gap;
    }
    int nrun = 0;
    for (int b = 0; b < nbnd; b++) {
        open = 0;
        for (int i = 0; i < bnd[b].n; i++) {
            TLine *l = &bnd[b].l[i];
            double x = l->p[0] + l->rho * l->u[0], y = l->p[1] + l->rho * l->u[1];
            /* gap < rho: the disc is stopped by a base point next to its own (less than 60 degrees apart seen
               from the centre), a branch towards a blunt corner of the sampled boundary, not a path */
            if (l->rho <= rcut || l->gap < l->rho || covered(mp, nmp, x, y, l->p[0], l->p[1])) { open = 0; continue; }
            if (open) {
                double d = hypot(x - mp[nmp - 1].x, y - mp[nmp - 1].y);
                if (d < 0.25 * step) continue;
                if (d > 4 * step) open = 0;
            }
            if (!open) { nrun++; open = 1; }
            mp = grow(mp, &cmp, nmp + 1, sizeof(MPoint));
            mp[nmp++] = (MPoint){ x, y, l->p[2], l->rho, l->p[0], l->p[1], nrun };
        }
    }
    for (int i = 0; i < nmp;) {
        int j = i;
        while (j + 1 < nmp && mp[j + 1].run == mp[i].run) j++;
        run_to_paths(mp + i, j - i + 1);
        i = j + 1;
    }
    make_groups();
    free(mp);
    free(all);
}

int GroupCount(void) { return ngroups; }

int GroupCurveCount(int gi) { return gi >= 0 && gi < ngroups ? gcount[gi] : 0; }

static Path *path_at(int gi, int ci)
{
    if (gi < 0 || gi >= ngroups || ci < 0 || ci >= gcount[gi]) return NULL;
    return &paths[order[gfirst[gi] + ci]];
}

static double length_of(const Path *p) { return p ? p->s[p->n - 1] : 0; }

double PathLength(int gi, int ci) { return length_of(path_at(gi, ci)); }

/* Point of the path at length s (clamped to the path): q = x, y, z, rho. */
static void point_at(const Path *p, double s, double *q)
{
    int k = 0;
    while (k + 2 < p->n && p->s[k + 1] < s) k++;
    double seg = p->s[k + 1] - p->s[k], f = seg > 0 ? (s - p->s[k]) / seg : 0;
    if (f < 0) f = 0;
    if (f > 1) f = 1;
    q[0] = p->x[k] + f * (p->x[k + 1] - p->x[k]);
    q[1] = p->y[k] + f * (p->y[k + 1] - p->y[k]);
    q[2] = p->z[k] + f * (p->z[k + 1] - p->z[k]);
    q[3] = p->rho[k] + f * (p->rho[k + 1] - p->rho[k]);
}

/* The trochoid arc centred at length along the path: radius R = rho - cutter radius, counter-clockwise from the
   right of the path through the point ahead to the left, so the cutter stays inside the boundary. The path
   direction is taken over R either side, so the arcs turn gradually where the path bends. */
static int arc_at(const Path *p, double length, double *xc, double *yc, double *zc,
                  double *x1, double *y1, double *x2, double *y2, double *r)
{
    double c[4], a[4], b[4];
    *xc = *yc = *zc = *x1 = *y1 = *x2 = *y2 = *r = 0;
    if (!p) return 0;
    double L = p->s[p->n - 1], s = length < 0 ? 0 : length > L ? L : length;
    point_at(p, s, c);
    double R = c[3] - rcut, w = R > step ? R : step;
    point_at(p, s - w, a);
    point_at(p, s + w, b);
    double tx = b[0] - a[0], ty = b[1] - a[1], tl = hypot(tx, ty);
    tx = tl > 0 ? tx / tl : 1;
    ty = tl > 0 ? ty / tl : 0;
    *xc = c[0]; *yc = c[1];
    *zc = haslevel ? level : c[2];
    int ok = R > 0 && length >= -1e-9 && length <= L + 1e-9;
    if (!ok) R = 0;
    *x1 = *xc + R * ty; *y1 = *yc - R * tx;
    *x2 = *xc - R * ty; *y2 = *yc + R * tx;
    *r = R;
    return ok;
}

int ArcAtLength(int gi, int ci, double length, double *xc, double *yc, double *zc,
                double *x1, double *y1, double *x2, double *y2, double *r)
{
    return arc_at(path_at(gi, ci), length, xc, yc, zc, x1, y1, x2, y2, r);
}

/* Arcs by index are the arcs every step (the sampling distance given to Init) along the path. */
static int troch_count(const Path *p) { return p ? (int)floor(length_of(p) / step) + 1 : 0; }

int GroupTrochCount(int gi, int ci) { return troch_count(path_at(gi, ci)); }

static int arc_at_index(const Path *p, int index, double *xc, double *yc, double *zc,
                        double *x1, double *y1, double *x2, double *y2, double *r)
{
    int ok = index >= 0 && index < troch_count(p);
    double L = length_of(p), s = index * step;
    return arc_at(p, s > L ? L : s, xc, yc, zc, x1, y1, x2, y2, r) && ok;
}

int ArcAtIndex(int gi, int ci, int index, double *xc, double *yc, double *zc,
               double *x1, double *y1, double *x2, double *y2, double *r)
{
    return arc_at_index(path_at(gi, ci), index, xc, yc, zc, x1, y1, x2, y2, r);
}

/* How far the next trochoid may go along the path: two arcs of equal radius a distance s apart leave a crescent
   s thick ahead of the cutter, so the advance is the step-over asked, at most the cutter diameter (wider steps
   would leave material between the loops). A step-over of zero or less is taken as a tenth of the diameter.
   The arc radius rslot does not change the crescent's thickness. */
double TrochoidMaxStepOver(double rslot, double rcutter, double stepover)
{
    double d = 2 * fabs(rcutter), s = stepover;
    if (!(s > 0)) s = 0.1 * d;
    if (d > 0 && s > d) s = d;
    return s > 0 ? s : step;
}
