/* Stand-in for the platform's libSPMotion (the TV's physics-based UI motion engine), single
 * animations only (__sphysics_*): each animation moves a point from (FromX, FromY) to (ToX, ToY)
 * as Update advances its time. Spring types (Snap, Bounce and the Snap.. and BounceBack.. presets)
 * follow a damped spring, x'' = -w^2 (x - to) - 2 z w x', with w = 2 pi Frequency, z = Damping
 * (Bounce starts with speed Force towards the target), and rest within SleepThreshold (0.5 when
 * unset); time is in seconds. Timed types (Curve.., Bezier.., Linear) move over Duration, in the
 * unit of Update's delta: Linear evenly, Bezier along the cubic-bezier easing of its control
 * points, the other timed presets with a cubic ease-out. DelayTime holds the start back. Play
 * starts (or resumes after Pause), Stop ends it where it is; an animation that ends, either way,
 * calls its registered stop callback. */
#include <pthread.h>
#include <stddef.h>

enum {
    SP_SNAP = 0, SP_BOUNCE = 1, SP_CURVE_ELASTIC = 2, SP_CURVE = 4, SP_BEZIER_OUT = 16,
    SP_BEZIER_BREATH_OUT = 19, SP_SNAP_UNFOCUS_MOVE_P = 20, SP_BEZIER = 21, SP_LINEAR = 22
};

enum { SP_IDLE, SP_PLAYING, SP_PAUSED, SP_ENDED };

#define SP_MAX 64

typedef struct {
    float FromX, FromY, ToX, ToY;
    int AnimationType;
    float Duration, Frequency, Damping, Force, SleepThreshold, DelayTime, AdjustingRatio;
    float ControlPointX1, ControlPointY1, ControlPointX2, ControlPointY2;
} SPhysicsAttribute;

typedef void (*sp_stop_cb)(void);

struct sp_anim {
    int used;
    int state;
    SPhysicsAttribute a;
    float delay, t;
    float x, y, vx, vy;
    sp_stop_cb cb;
};

#define SP_PI 3.14159265f

static float sp_abs(float v) { return v < 0 ? -v : v; }

static float sp_sqrt(float v)
{
    float r = v > 1 ? v : 1;
    int i;
    if (v <= 0)
        return 0;
    for (i = 0; i < 40; i++)
        r = (r + v / r) / 2;
    return r;
}

static pthread_mutex_t sp_lock = PTHREAD_MUTEX_INITIALIZER;
static struct sp_anim sp_anims[SP_MAX];

static int sp_timed(int type)
{
    return (type >= SP_CURVE_ELASTIC && type <= SP_CURVE) ||
           (type >= SP_BEZIER_OUT && type <= SP_BEZIER_BREATH_OUT) || type == SP_BEZIER || type == SP_LINEAR;
}

static struct sp_anim *sp_get(int id)
{
    return id >= 0 && id < SP_MAX && sp_anims[id].used ? &sp_anims[id] : NULL;
}

/* Cubic bezier from (0,0) to (1,1) through (x1,y1), (x2,y2): the y at which x = p. */
static float sp_bezier(float p, float x1, float y1, float x2, float y2)
{
    float lo = 0, hi = 1, s = p;
    int i;
    for (i = 0; i < 40; i++) {
        float u = 1 - s;
        float x = 3 * u * u * s * x1 + 3 * u * s * s * x2 + s * s * s;
        if (x < p)
            lo = s;
        else
            hi = s;
        s = (lo + hi) / 2;
    }
    return 3 * (1 - s) * (1 - s) * s * y1 + 3 * (1 - s) * s * s * y2 + s * s * s;
}

static float sp_ease(const SPhysicsAttribute *a, float p)
{
    if (a->AnimationType == SP_LINEAR)
        return p;
    if (a->AnimationType == SP_BEZIER)
        return sp_bezier(p, a->ControlPointX1, a->ControlPointY1, a->ControlPointX2, a->ControlPointY2);
    return 1 - (1 - p) * (1 - p) * (1 - p);
}

static void sp_start(struct sp_anim *m)
{
    float dx = m->a.ToX - m->a.FromX, dy = m->a.ToY - m->a.FromY, len = sp_sqrt(dx * dx + dy * dy);
    m->x = m->a.FromX;
    m->y = m->a.FromY;
    m->vx = m->vy = 0;
    if (m->a.AnimationType == SP_BOUNCE && len > 0) {
        m->vx = m->a.Force * dx / len;
        m->vy = m->a.Force * dy / len;
    }
    m->delay = m->a.DelayTime;
    m->t = 0;
}

/* Advances m by delta; answers 1 when it ends. */
static int sp_step(struct sp_anim *m, float delta)
{
    SPhysicsAttribute *a = &m->a;
    if (m->delay > 0) {
        float d = delta < m->delay ? delta : m->delay;
        m->delay -= d;
        delta -= d;
    }
    if (delta <= 0)
        return 0;
    if (sp_timed(a->AnimationType)) {
        float p, e;
        m->t += delta;
        p = a->Duration > 0 ? m->t / a->Duration : 1;
        if (p > 1)
            p = 1;
        e = sp_ease(a, p);
        m->x = a->FromX + (a->ToX - a->FromX) * e;
        m->y = a->FromY + (a->ToY - a->FromY) * e;
        return p >= 1;
    } else {
        float w = 2 * SP_PI * a->Frequency, z = a->Damping;
        float rest = a->SleepThreshold > 0 ? a->SleepThreshold : 0.5f;
        while (delta > 0) {
            float h = delta < 1.0f / 240 ? delta : 1.0f / 240;
            m->vx += (-w * w * (m->x - a->ToX) - 2 * z * w * m->vx) * h;
            m->vy += (-w * w * (m->y - a->ToY) - 2 * z * w * m->vy) * h;
            m->x += m->vx * h;
            m->y += m->vy * h;
            delta -= h;
        }
        if (sp_abs(m->x - a->ToX) < rest && sp_abs(m->y - a->ToY) < rest && sp_abs(m->vx) < rest && sp_abs(m->vy) < rest) {
            m->x = a->ToX;
            m->y = a->ToY;
            m->vx = m->vy = 0;
            return 1;
        }
        return 0;
    }
}

static void sp_end(struct sp_anim *m)
{
    sp_stop_cb cb = m->cb;
    m->state = SP_ENDED;
    pthread_mutex_unlock(&sp_lock);
    if (cb)
        cb();
}

int __sphysics_CrateAnimation(SPhysicsAttribute attr)
{
    int id;
    if (attr.AnimationType < SP_SNAP || attr.AnimationType > SP_LINEAR)
        return -1;
    pthread_mutex_lock(&sp_lock);
    for (id = 0; id < SP_MAX && sp_anims[id].used; id++)
        ;
    if (id < SP_MAX) {
        struct sp_anim *m = &sp_anims[id];
        m->used = 1;
        m->state = SP_IDLE;
        m->a = attr;
        m->cb = NULL;
        sp_start(m);
    }
    pthread_mutex_unlock(&sp_lock);
    return id < SP_MAX ? id : -1;
}

void __sphysics_ModifyAnimation(int id, SPhysicsAttribute attr)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)))
        m->a = attr;
    pthread_mutex_unlock(&sp_lock);
}

void __sphysics_DeleteAnimation(int id)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)))
        m->used = 0;
    pthread_mutex_unlock(&sp_lock);
}

void __sphysics_PlayAnimtion(int id)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id))) {
        if (m->state != SP_PAUSED)
            sp_start(m);
        m->state = SP_PLAYING;
    }
    pthread_mutex_unlock(&sp_lock);
}

void __sphysics_PauseAnimation(int id)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)) && m->state == SP_PLAYING)
        m->state = SP_PAUSED;
    pthread_mutex_unlock(&sp_lock);
}

void __sphysics_StopAnimation(int id)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)) && (m->state == SP_PLAYING || m->state == SP_PAUSED)) {
        sp_end(m);
        return;
    }
    pthread_mutex_unlock(&sp_lock);
}

void __sphysics_UpdateAnimation(int id, float delta)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)) && m->state == SP_PLAYING && sp_step(m, delta)) {
        sp_end(m);
        return;
    }
    pthread_mutex_unlock(&sp_lock);
}

static float sp_coord(int id, int y)
{
    struct sp_anim *m;
    float v = 0;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)))
        v = y ? m->y : m->x;
    pthread_mutex_unlock(&sp_lock);
    return v;
}

float __sphysics_GetX(int id) { return sp_coord(id, 0); }
float __sphysics_GetY(int id) { return sp_coord(id, 1); }
int __sphysics_GetXi(int id) { return (int)(sp_coord(id, 0) + (sp_coord(id, 0) < 0 ? -0.5f : 0.5f)); }
int __sphysics_GetYi(int id) { return (int)(sp_coord(id, 1) + (sp_coord(id, 1) < 0 ? -0.5f : 0.5f)); }

float __sphysics_CB_AnimationStop(int id, sp_stop_cb cb)
{
    struct sp_anim *m;
    pthread_mutex_lock(&sp_lock);
    if ((m = sp_get(id)))
        m->cb = cb;
    pthread_mutex_unlock(&sp_lock);
    return 0;
}
