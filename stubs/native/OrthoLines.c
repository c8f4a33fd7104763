/* Stand-in for the native ortho-line offset library that garviNia imports (normals trimmed at the medial axis, offset spans). */
#include <math.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double p[3]; double u[2]; double len, rho; } OLine;   /* base point, unit XY direction, length, trimmed length */
typedef struct { OLine *l; int n, cap; int prev, next; } OCurve;      /* prev/next: curves joined by AddArcLineSpans */
typedef struct { int ci, n1, n2; double d; double s[3], e[3]; } Span; /* lines n1..n2 of curve ci reach offset d */
typedef struct { int first, n; } SpanCurve;                          /* n spans from spans[first] */

static OCurve *crv; static int ncrv, ccrv;
static Span *spans; static int nspans, cspans;
static SpanCurve *scrv; static int nscrv, cscrv;
static double trimtol = 1e-6, jointol;

static void *grow(void *a, int *cap, int need, size_t size)
{
    if (need <= *cap) return a;
    *cap = *cap ? *cap * 2 : 16;
    if (*cap < need) *cap = need;
    return realloc(a, (size_t)*cap * size);
}

static void grow_curves(int n)
{
    if (n <= ncrv) return;
    crv = grow(crv, &ccrv, n, sizeof(OCurve));
    for (int i = ncrv; i < n; i++) {
        memset(&crv[i], 0, sizeof(OCurve));
        crv[i].prev = crv[i].next = -1;
    }
    ncrv = n;
}

static void set_line(OLine *l, const double *p, double vx, double vy)
{
    memcpy(l->p, p, sizeof l->p);
    l->len = hypot(vx, vy);
    l->u[0] = l->len > 0 ? vx / l->len : 0;
    l->u[1] = l->len > 0 ? vy / l->len : 0;
    l->rho = l->len;
}

static OLine *line_slot(int ci, int li)
{
    OCurve *c;
    grow_curves(ci + 1);
    c = &crv[ci];
    if (li >= c->n) {
        c->l = grow(c->l, &c->cap, li + 1, sizeof(OLine));
        memset(c->l + c->n, 0, (size_t)(li + 1 - c->n) * sizeof(OLine));
        c->n = li + 1;
    }
    return &c->l[li];
}

static void clear_results(void)
{
    nspans = 0;
    nscrv = 0;
}

/* Removes all curves and results; the region and radius are not needed here. */
void ClearAll(double x1, double y1, double x2, double y2, double r)
{
    for (int i = 0; i < ncrv; i++) free(crv[i].l);
    free(crv); crv = NULL; ncrv = ccrv = 0;
    clear_results();
}

void Clear(int crvindex)
{
    if (crvindex < 0) return;
    grow_curves(crvindex + 1);
    crv[crvindex].n = 0;
    crv[crvindex].prev = crv[crvindex].next = -1;
}

void AddLine(int crvindex, int lineindex, double *p, double *v)
{
    if (crvindex < 0 || lineindex < 0) return;
    set_line(line_slot(crvindex, lineindex), p, v[0], v[1]);
}

/* Joins the last line of curve i1 to the first line of curve i2. Where the lines diverge on the offset side
   ((v1 x v2).z * z < 0) a fan of lines about the joint becomes a new curve between them: tips at most ds apart,
   angle steps at most angletolerance. */
void AddArcLineSpans(int i1, int i2, double ds, double angletolerance, double z)
{
    OLine a, b;
    int from = i1;
    if (i1 < 0 || i2 < 0 || i1 >= ncrv || i2 >= ncrv || crv[i1].n < 1 || crv[i2].n < 1) return;
    a = crv[i1].l[crv[i1].n - 1];
    b = crv[i2].l[0];
    double cr = a.u[0] * b.u[1] - a.u[1] * b.u[0];
    if (cr * z < 0) {
        double th = atan2(cr, a.u[0] * b.u[0] + a.u[1] * b.u[1]);
        double R = fmax(a.len, b.len);
        double steps = angletolerance > 0 ? fabs(th) / angletolerance : 1;
        if (ds > 0 && fabs(th) * R / ds > steps) steps = fabs(th) * R / ds;
        int n = (int)ceil(steps), f = ncrv;
        if (n < 1) n = 1;
        double p[3];
        for (int k = 0; k < 3; k++) p[k] = 0.5 * (a.p[k] + b.p[k]);
        for (int k = 0; k <= n; k++) {
            double an = th * k / n, c = cos(an), s = sin(an);
            set_line(line_slot(f, k), p, R * (c * a.u[0] - s * a.u[1]), R * (s * a.u[0] + c * a.u[1]));
        }
        crv[i1].next = f; crv[f].prev = i1;
        from = f;
    }
    crv[from].next = i2;
    crv[i2].prev = from;
}

/* Trims every line where a disc that touches its base point and grows along it first reaches another base
   point: the trimmed end lies on the medial axis of all the lines' base points, and rho is the largest offset
   at which that base point still gives the offset. */
void Trim(double tolerance)
{
    int n = 0, k = 0;
    OLine **all;
    trimtol = tolerance > 0 ? tolerance : 1e-6;
    for (int i = 0; i < ncrv; i++) n += crv[i].n;
    all = malloc((n ? n : 1) * sizeof(OLine *));
    for (int i = 0; i < ncrv; i++)
        for (int j = 0; j < crv[i].n; j++) all[k++] = &crv[i].l[j];
    for (int i = 0; i < n; i++) {
        OLine *a = all[i];
        double r = a->len;
        for (int j = 0; j < n && r > 0; j++) {
            double wx = all[j]->p[0] - a->p[0], wy = all[j]->p[1] - a->p[1];
            double ww = wx * wx + wy * wy, uw = a->u[0] * wx + a->u[1] * wy;
            if (ww < 1e-18 || uw <= 0 || ww >= 2 * r * uw) continue;
            r = ww / (2 * uw);
        }
        a->rho = r;
    }
    free(all);
}

int GetNCurves(void) { return ncrv; }

int GetNLines(int crvindex) { return crvindex >= 0 && crvindex < ncrv ? crv[crvindex].n : 0; }

/* (x1,y1,z1) is the base point, (x2,y2,z2) the point at offset along the line, cut at its trimmed length unless
   extend is set and it is the curve's last line. False when the line does not reach offset (and extend is off). */
int GetLine(int crvindex, int lineindex, double offset, double *x1, double *y1, double *z1,
            double *x2, double *y2, double *z2, int extend)
{
    *x1 = *y1 = *z1 = *x2 = *y2 = *z2 = 0;
    if (crvindex < 0 || crvindex >= ncrv || lineindex < 0 || lineindex >= crv[crvindex].n) return 0;
    OLine *l = &crv[crvindex].l[lineindex];
    double t = offset < l->rho ? offset : l->rho;
    if (extend && lineindex == crv[crvindex].n - 1) t = offset;
    *x1 = l->p[0]; *y1 = l->p[1]; *z1 = l->p[2];
    *x2 = l->p[0] + t * l->u[0]; *y2 = l->p[1] + t * l->u[1]; *z2 = l->p[2];
    return extend || l->rho >= offset;
}

static int valid(const OLine *l, double d) { return l->len > 0 && l->rho + 1e-9 >= d; }

static void offset_point(const OLine *l, double d, double *q)
{
    q[0] = l->p[0] + d * l->u[0];
    q[1] = l->p[1] + d * l->u[1];
    q[2] = l->p[2];
}

/* Line k of curve ci; k == -1 is the last line of the curve joined before it, k == n the first of the one after. */
static const OLine *line_at(int ci, int k)
{
    OCurve *c = &crv[ci];
    if (k >= 0 && k < c->n) return &c->l[k];
    if (k == -1 && c->prev >= 0 && crv[c->prev].n > 0) return &crv[c->prev].l[crv[c->prev].n - 1];
    if (k == c->n && c->next >= 0 && crv[c->next].n > 0) return &crv[c->next].l[0];
    return NULL;
}

/* Where the offset at d ends between a line that reaches d and its neighbour that is trimmed shorter: the
   trimmed length is interpolated between the two lines. */
static int cross_point(int ci, int ka, int kb, double d, double *q)
{
    const OLine *a = line_at(ci, ka), *b = line_at(ci, kb);
    double qa[3], qb[3];
    if (!a || !b || valid(a, d) == valid(b, d)) return 0;
    double f = (d - a->rho) / (b->rho - a->rho);
    offset_point(a, d, qa);
    offset_point(b, d, qb);
    for (int k = 0; k < 3; k++) q[k] = qa[k] + f * (qb[k] - qa[k]);
    return 1;
}

static double dist2(const double *a, const double *b) { return hypot(a[0] - b[0], a[1] - b[1]); }

static double span_length(const Span *s)
{
    double q[3], last[3], len = 0;
    memcpy(last, s->s, sizeof last);
    for (int k = s->n1; k <= s->n2; k++) {
        offset_point(&crv[s->ci].l[k], s->d, q);
        len += dist2(last, q);
        memcpy(last, q, sizeof last);
    }
    return len + dist2(last, s->e);
}

/* Offset at d: every run of lines that reach d is a span; spans are chained end to start within jointol into
   span curves, in the order of the curves. */
static void offset_level(double d)
{
    Span *run = NULL;
    int nrun = 0, crun = 0;
    for (int ci = 0; ci < ncrv; ci++) {
        OCurve *c = &crv[ci];
        for (int k = 0; k < c->n; k++) {
            if (!valid(&c->l[k], d)) continue;
            Span s = { ci, k, k, d, { 0 }, { 0 } };
            while (s.n2 + 1 < c->n && valid(&c->l[s.n2 + 1], d)) s.n2++;
            if (!cross_point(ci, s.n1 - 1, s.n1, d, s.s)) offset_point(&c->l[s.n1], d, s.s);
            if (!cross_point(ci, s.n2, s.n2 + 1, d, s.e)) offset_point(&c->l[s.n2], d, s.e);
            run = grow(run, &crun, nrun + 1, sizeof(Span));
            run[nrun++] = s;
            k = s.n2;
        }
    }
    char *used = calloc(nrun ? nrun : 1, 1);
    int *chain = malloc((2 * nrun + 1) * sizeof(int));
    for (int i = 0; i < nrun; i++) {
        if (used[i]) continue;
        int head = nrun, tail = nrun;          /* chain[head..tail] */
        chain[head] = i; used[i] = 1;
        for (int dir = 0; dir < 2; dir++) {
            for (;;) {
                int best = -1;
                double bd = jointol;
                for (int j = 0; j < nrun; j++) {
                    if (used[j]) continue;
                    double dd = dir == 0 ? dist2(run[chain[tail]].e, run[j].s) : dist2(run[j].e, run[chain[head]].s);
                    if (dd <= bd) { bd = dd; best = j; }
                }
                if (best < 0) break;
                used[best] = 1;
                if (dir == 0) chain[++tail] = best; else chain[--head] = best;
            }
        }
        SpanCurve sc = { nspans, 0 };
        for (int k = head; k <= tail; k++) {
            if (span_length(&run[chain[k]]) < 3 * trimtol) continue;   /* too short for a curve; neighbours join */
            spans = grow(spans, &cspans, nspans + 1, sizeof(Span));
            spans[nspans++] = run[chain[k]];
            sc.n++;
        }
        if (sc.n > 0) {
            scrv = grow(scrv, &cscrv, nscrv + 1, sizeof(SpanCurve));
            scrv[nscrv++] = sc;
        }
    }
    free(chain);
    free(used);
    free(run);
}

void InitSpanCurves(double jointolerance)
{
    jointol = jointolerance;
    clear_results();
}

/* Span curves at the offsets |offset| + k * stepover, k = 0..nsteps. */
void MultiOffsetSpanCurves(int nsteps, double offset, double stepover, double jointolerance)
{
    jointol = jointolerance;
    clear_results();
    for (int k = 0; k <= nsteps; k++) offset_level(fabs(offset) + k * fabs(stepover));
}

int GetNSpanCurves(void) { return nscrv; }

int GetNSpans(int crvindex) { return crvindex >= 0 && crvindex < nscrv ? scrv[crvindex].n : 0; }

static const Span *span_at(int i, int j)
{
    if (i < 0 || i >= nscrv || j < 0 || j >= scrv[i].n) return NULL;
    return &spans[scrv[i].first + j];
}

int GetSpan(int crvindex, int spanindex, int *ci, int *n1, int *n2)
{
    const Span *s = span_at(crvindex, spanindex);
    *ci = s ? s->ci : 0;
    *n1 = s ? s->n1 : 0;
    *n2 = s ? s->n2 : -1;
    return s != NULL;
}

int GetSpanPoint(int crvindex, int spanindex, int n, double *x, double *y, double *z)
{
    const Span *s = span_at(crvindex, spanindex);
    double q[3] = { 0, 0, 0 };
    int ok = s && n >= 0 && n < crv[s->ci].n;
    if (ok) offset_point(&crv[s->ci].l[n], s->d, q);
    *x = q[0]; *y = q[1]; *z = q[2];
    return ok;
}

int GetSpanIntersectionPoint(int crvindex, int spanindex, int n1, int n2, double *x, double *y, double *z)
{
    const Span *s = span_at(crvindex, spanindex);
    double q[3] = { 0, 0, 0 };
    int ok = s && cross_point(s->ci, n1, n2, s->d, q);
    *x = q[0]; *y = q[1]; *z = q[2];
    return ok;
}
