/* Plain stand-in of the CAM kernel that the plug-in imports (stores what it is sent, computes one plain toolpath). */
#include <stdlib.h>
#include <string.h>
#include <math.h>

typedef struct { float p[3], vn[3], v[3]; int set; } Vertex;
typedef struct { int n, climb, oncurve; Vertex *vx; } SentCurve;
typedef struct { int n; float *xyz; } Polyline;

/* machine, model transform and settings: stored, given back by the getters */
static char *machinedll, *cutterfolder;
static int machinemode;
static float machp0[3], machr1[3], machr2[3], machv1[3], machv2[3], machmin1, machmax1, machmin2, machmax2;
static int amin0, amax0, bmin0, bmax0;
static float maxretract, axisdirection, axisprisma;
static int reversea, reverseb, angleprisma;
static float headoffset[6][3];
static int rotaryinside;
static float rotp0[3], rotv1[3], rotv2[3];
static float frame[3][3] = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
static int radiuscomp;
static float (*startpoints)[3];
static int nstartpoints;
static float (*drivesurfaceframes)[4][3];
static int ndrivesurfaceframes;

/* the active cutter, set by SetCutter after "NewCutter" */
static float cutter[8];

/* stock box */
static int hasbox;
static float boxmin[3], boxmax[3];

/* offset-curve buffer (also the sent curves) */
static SentCurve *curves;
static int ncurves;

/* last toolpath method string and the toolpath computed from it */
static char *methodstring;
static Polyline *toolpath;
static int ntoolpath;

static void copy3(float *d, const float *s)
{
    d[0] = s[0]; d[1] = s[1]; d[2] = s[2];
}

static char *copystr(const char *s)
{
    char *d;
    if (s == NULL)
        return NULL;
    d = malloc(strlen(s) + 1);
    strcpy(d, s);
    return d;
}

/* Reads a number with '.' (or ',' when comma is set) as the decimal point, whatever the C locale is; returns 0 when there is none. */
static int parsenumber(const char **ps, double *value, int comma)
{
    const char *s = *ps;
    double v = 0, scale = 1;
    int sign = 1, digits = 0, esign = 1, e = 0;
    while (*s == ' ')
        s++;
    if (*s == '-' || *s == '+')
        sign = (*s++ == '-') ? -1 : 1;
    while (*s >= '0' && *s <= '9') {
        v = 10 * v + (*s++ - '0');
        digits++;
    }
    if (*s == '.' || (comma && *s == ',')) {
        s++;
        while (*s >= '0' && *s <= '9') {
            scale /= 10;
            v += (*s++ - '0') * scale;
            digits++;
        }
    }
    if (digits == 0)
        return 0;
    if ((*s == 'e' || *s == 'E') && (s[1] == '-' || s[1] == '+' || (s[1] >= '0' && s[1] <= '9'))) {
        s++;
        if (*s == '-' || *s == '+')
            esign = (*s++ == '-') ? -1 : 1;
        while (*s >= '0' && *s <= '9')
            e = 10 * e + (*s++ - '0');
        v *= pow(10.0, esign * e);
    }
    *ps = s;
    *value = sign * v;
    return 1;
}

/* Value of "Name=value" in a method string, the name preceded by ':' or '('; returns 0 when it is absent. */
static int findvalue(const char *str, const char *name, double *value)
{
    size_t len = strlen(name);
    const char *s;
    if (str == NULL)
        return 0;
    for (s = strstr(str, name); s != NULL; s = strstr(s + 1, name)) {
        if (s > str && (s[-1] == ':' || s[-1] == '(') && s[len] == '=') {
            const char *v = s + len + 1;
            return parsenumber(&v, value, 1);
        }
    }
    return 0;
}

static void freecurves(SentCurve **list, int *n)
{
    int i;
    for (i = 0; i < *n; i++)
        free((*list)[i].vx);
    free(*list);
    *list = NULL;
    *n = 0;
}

static void opencurve(SentCurve **list, int *n, int vertexcount, int climb, int oncurve)
{
    SentCurve *c;
    if (vertexcount < 0)
        vertexcount = 0;
    *list = realloc(*list, (*n + 1) * sizeof(SentCurve));
    c = &(*list)[(*n)++];
    c->n = vertexcount;
    c->climb = climb;
    c->oncurve = oncurve;
    c->vx = calloc(vertexcount > 0 ? vertexcount : 1, sizeof(Vertex));
}

static Vertex *lastcurvevertex(SentCurve *list, int n, int index)
{
    if (n < 1 || index < 0 || index >= list[n - 1].n)
        return NULL;
    return &list[n - 1].vx[index];
}

void ClearToolpath(void)
{
    int i;
    for (i = 0; i < ntoolpath; i++)
        free(toolpath[i].xyz);
    free(toolpath);
    toolpath = NULL;
    ntoolpath = 0;
}

static Polyline *newpolyline(void)
{
    Polyline *pl;
    toolpath = realloc(toolpath, (ntoolpath + 1) * sizeof(Polyline));
    pl = &toolpath[ntoolpath++];
    pl->n = 0;
    pl->xyz = NULL;
    return pl;
}

static void addpoint(Polyline *pl, float x, float y, float z)
{
    pl->xyz = realloc(pl->xyz, (pl->n + 1) * 3 * sizeof(float));
    pl->xyz[3 * pl->n] = x;
    pl->xyz[3 * pl->n + 1] = y;
    pl->xyz[3 * pl->n + 2] = z;
    pl->n++;
}

static int countset(const SentCurve *c)
{
    int i, k = 0;
    for (i = 0; i < c->n; i++)
        k += c->vx[i].set;
    return k;
}

/* One plain toolpath from what was sent, the same rule for every method. */
static int computetoolpath(const char *str, const char *method)
{
    double top, bottom, dz, clearance, z;
    int i, j, k, nlevels;
    if (!hasbox && ncurves == 0)
        return 0;
    ClearToolpath();
    if (strcmp(method, "Drill") == 0) {
        if (!findvalue(str, "Safe_Clearance", &clearance))
            clearance = boxmax[2];
        if (!findvalue(str, "Bottom", &bottom))
            bottom = boxmin[2];
        for (i = 0; i < ncurves; i++) {
            for (j = 0; j < curves[i].n && !curves[i].vx[j].set; j++)
                ;
            if (j < curves[i].n) {
                Polyline *pl = newpolyline();
                const float *p = curves[i].vx[j].p;
                addpoint(pl, p[0], p[1], (float)clearance);
                addpoint(pl, p[0], p[1], (float)bottom);
            }
        }
        return 1;
    }
    if (!findvalue(str, "Top", &top))
        top = boxmax[2];
    if (!findvalue(str, "Bottom", &bottom) || bottom > top)
        bottom = top;
    if (!findvalue(str, "dz", &dz) || fabs(dz) < 1e-9)
        dz = top - bottom;
    dz = fabs(dz);
    nlevels = (dz > 0) ? (int)ceil((top - bottom) / dz - 1e-6) + 1 : 1;
    for (k = 0; k < nlevels; k++) {
        z = (k == nlevels - 1 && nlevels > 1) ? bottom : top - k * dz;
        if (ncurves == 0) {
            Polyline *pl = newpolyline();
            addpoint(pl, boxmin[0], boxmin[1], (float)z);
            addpoint(pl, boxmax[0], boxmin[1], (float)z);
            addpoint(pl, boxmax[0], boxmax[1], (float)z);
            addpoint(pl, boxmin[0], boxmax[1], (float)z);
            addpoint(pl, boxmin[0], boxmin[1], (float)z);
        }
        for (i = 0; i < ncurves; i++) {
            Polyline *pl;
            if (countset(&curves[i]) < 2)
                continue;
            pl = newpolyline();
            for (j = 0; j < curves[i].n; j++)
                if (curves[i].vx[j].set)
                    addpoint(pl, curves[i].vx[j].p[0], curves[i].vx[j].p[1], (float)z);
        }
    }
    return 1;
}

/* ---- A. the functions the plug-in imports ---- */

void SetMachine(const char *machinedllpath, const char *cuttersfolder, int mode,
    float *p0, float *r1, float *r2, float *v1, float *v2, float min1, float max1, float min2, float max2)
{
    free(machinedll);
    free(cutterfolder);
    machinedll = copystr(machinedllpath);
    cutterfolder = copystr(cuttersfolder);
    machinemode = mode;
    copy3(machp0, p0);
    copy3(machr1, r1);
    copy3(machr2, r2);
    copy3(machv1, v1);
    copy3(machv2, v2);
    machmin1 = min1;
    machmax1 = max1;
    machmin2 = min2;
    machmax2 = max2;
}

int SetAxisAngleLimits(int amin, int amax, int bmin, int bmax)
{
    amin0 = amin;
    amax0 = amax;
    bmin0 = bmin;
    bmax0 = bmax;
    return 1;
}

int GetAxisAngleLimits(int *amin, int *amax, int *bmin, int *bmax)
{
    *amin = amin0;
    *amax = amax0;
    *bmin = bmin0;
    *bmax = bmax0;
    return 1;
}

int SetMaxRetractDist(float dist)
{
    maxretract = dist;
    return 1;
}

int SetAxisDirections(float direction, float prisma, int reva, int revb)
{
    axisdirection = direction;
    axisprisma = prisma;
    reversea = reva;
    reverseb = revb;
    return 1;
}

int SetAngleOutput(int prisma)
{
    angleprisma = prisma;
    return 1;
}

int SetHeadOffset(float *p1, float *v1, float *p2, float *v2, float *p3, float *v3)
{
    copy3(headoffset[0], p1);
    copy3(headoffset[1], v1);
    copy3(headoffset[2], p2);
    copy3(headoffset[3], v2);
    copy3(headoffset[4], p3);
    copy3(headoffset[5], v3);
    return 1;
}

int SetRotaryAndSpindleAxis(int inside, float *p0, float *v1, float *v2)
{
    rotaryinside = inside;
    copy3(rotp0, p0);
    copy3(rotv1, v1);
    copy3(rotv2, v2);
    return 1;
}

void ResetModel(void)
{
    static const float world[3][3] = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
    memcpy(frame, world, sizeof(frame));
}

void TransformFiveAxisModel(float *vx, float *vy, float *vz)
{
    copy3(frame[0], vx);
    copy3(frame[1], vy);
    copy3(frame[2], vz);
}

void ResetDriveSurface(void)
{
    free(drivesurfaceframes);
    drivesurfaceframes = NULL;
    ndrivesurfaceframes = 0;
}

/* The boundary ortho lines are not kept, so there is nothing to free. */
void FromBoundaryOrthoLinesFree(void)
{
}

void SetRadiusCompensationFlag(int flag)
{
    radiuscomp = flag;
}

void DisposeOffsetCurves(void)
{
    freecurves(&curves, &ncurves);
}

void NewOffsetCurve(int vertexcount, int climb, int oncurve)
{
    opencurve(&curves, &ncurves, vertexcount, climb, oncurve);
}

void OffsetCurveVertex(int index, float *pr, float *vn, float *v)
{
    Vertex *vx = lastcurvevertex(curves, ncurves, index);
    if (vx == NULL)
        return;
    copy3(vx->p, pr);
    copy3(vx->vn, vn);
    copy3(vx->v, v);
    vx->set = 1;
}

/* Getter: whether the sent curve at index was opened on the curve (no offset side). */
int GetOffsetCurveOnCurve(int index)
{
    return index >= 0 && index < ncurves && curves[index].oncurve;
}

/* Getter: the climb flag of the sent curve at index (-1 past the last). */
int GetOffsetCurveClimb(int index)
{
    return index >= 0 && index < ncurves ? curves[index].climb : -1;
}

float GetHeightAtPoint(float *pr)
{
    if (pr[0] >= boxmin[0] && pr[0] <= boxmax[0] && pr[1] >= boxmin[1] && pr[1] <= boxmax[1])
        return boxmax[2];
    return boxmin[2];
}

void StrToThreedPoint(const char *str, float *x, float *y, float *z)
{
    double v[3] = { 0, 0, 0 };
    const char *s = str;
    int i;
    for (i = 0; s != NULL && i < 3; i++) {
        if (!parsenumber(&s, &v[i], 0))
            break;
        while (*s == ' ')
            s++;
        if (*s != ',')
            break;
        s++;
    }
    *x = (float)v[0];
    *y = (float)v[1];
    *z = (float)v[2];
}

void GetAutoVector(int rotary, float *p, float *vx, float *vy, float *vz)
{
    (void)rotary;
    (void)p;
    *vx = 0;
    *vy = 0;
    *vz = 1;
}

void SetStartPoint(float *pr, int index)
{
    if (index < 0)
        return;
    if (index >= nstartpoints) {
        startpoints = realloc(startpoints, (index + 1) * sizeof(*startpoints));
        memset(startpoints + nstartpoints, 0, (index + 1 - nstartpoints) * sizeof(*startpoints));
        nstartpoints = index + 1;
    }
    copy3(startpoints[index], pr);
}

/* Getters give back what was stored: a start point, a drive-surface frame's point and z axis. */
int GetStartPoint(int index, float *pr)
{
    static const float zero[3] = { 0, 0, 0 };
    int ok = index >= 0 && index < nstartpoints;
    copy3(pr, ok ? startpoints[index] : zero);
    return ok;
}

/* ---- B. the functions the plug-in's own classes call ---- */

double GetLicenseLevel(void)
{
    return 0;
}

void SetCutter(float d, float r, float l, float offs, float tang, float td, float fl, float tol)
{
    cutter[0] = d;
    cutter[1] = r;
    cutter[2] = l;
    cutter[3] = offs;
    cutter[4] = tang;
    cutter[5] = td;
    cutter[6] = fl;
    cutter[7] = tol;
}

void SetStockBox(float *p1, float *p2)
{
    copy3(boxmin, p1);
    copy3(boxmax, p2);
    hasbox = 1;
}

/* One frame of the drive surface: a point and its x, y and z axes; the index grows the list. */
void SetDriveSurfaceFrame(int index, float *p, float *vx, float *vy, float *vz)
{
    if (index < 0)
        return;
    if (index >= ndrivesurfaceframes) {
        drivesurfaceframes = realloc(drivesurfaceframes, (index + 1) * sizeof(*drivesurfaceframes));
        memset(drivesurfaceframes + ndrivesurfaceframes, 0, (index + 1 - ndrivesurfaceframes) * sizeof(*drivesurfaceframes));
        ndrivesurfaceframes = index + 1;
    }
    copy3(drivesurfaceframes[index][0], p);
    copy3(drivesurfaceframes[index][1], vx);
    copy3(drivesurfaceframes[index][2], vy);
    copy3(drivesurfaceframes[index][3], vz);
}

int GetDriveSurfaceFrame(int index, float *p, float *vz)
{
    static const float zero[3] = { 0, 0, 0 };
    int ok = index >= 0 && index < ndrivesurfaceframes;
    copy3(p, ok ? drivesurfaceframes[index][0] : zero);
    copy3(vz, ok ? drivesurfaceframes[index][3] : zero);
    return ok;
}

int Command(const char *cmd)
{
    static const char *licencechecks[] = { "Check_Xtra", "CHECK_PROFESSIONAL", "Check_Fouraxis", "Check_Expert" };
    char method[64];
    const char *colon;
    size_t len;
    int i;
    if (cmd == NULL)
        return 0;
    colon = strchr(cmd, ':');
    len = colon ? (size_t)(colon - cmd) : strlen(cmd);
    if (len >= sizeof(method))
        return 0;
    memcpy(method, cmd, len);
    method[len] = '\0';
    /* licence checks always refuse */
    for (i = 0; i < 4; i++)
        if (strcmp(method, licencechecks[i]) == 0)
            return 0;
    if (colon == NULL) {
        if (strcmp(cmd, "Check_Model") == 0)
            return hasbox;
        if (strcmp(cmd, "NewCutter") == 0 || strcmp(cmd, "SaveCaptions") == 0)
            return 1;
        return 0;
    }
    if (len == 0)
        return 0;
    free(methodstring);
    methodstring = copystr(cmd);
    return computetoolpath(cmd, method);
}

int GetNCncCurves(void)
{
    return ntoolpath;
}

int GetNCncPoints(int ci)
{
    if (ci < 0 || ci >= ntoolpath)
        return 0;
    return toolpath[ci].n;
}

int GetCncPoint(int ci, int pi, float *x, float *y, float *z)
{
    *x = *y = *z = 0;
    if (ci < 0 || ci >= ntoolpath || pi < 0 || pi >= toolpath[ci].n)
        return 0;
    *x = toolpath[ci].xyz[3 * pi];
    *y = toolpath[ci].xyz[3 * pi + 1];
    *z = toolpath[ci].xyz[3 * pi + 2];
    return 1;
}
