/*
 * STAND-IN for Windows' Kernel32.dll, built as libKernel32.dll.so.
 * Only what the library and the driver stand-in call: event objects (CreateEventA, SetEvent,
 * ResetEvent, CloseHandle), WaitForSingleObject on them, and GetLastError.
 * Handles are small numbers (1..MAX_EVENTS), so a 32-bit read of a handle gives it whole.
 */
#include <pthread.h>
#include <stdint.h>
#include <errno.h>
#include <time.h>

#define MAX_EVENTS 256
#define WAIT_OBJECT_0 0x00000000u
#define WAIT_TIMEOUT 0x00000102u
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define ERROR_INVALID_HANDLE 6u

struct event { int used, manual, signaled; pthread_cond_t cond; };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct event events[MAX_EVENTS + 1];
static __thread uint32_t last_error;

static struct event *lookup(void *h)
{
    intptr_t i = (intptr_t)h;
    if (i < 1 || i > MAX_EVENTS || !events[i].used) return 0;
    return &events[i];
}

void *CreateEventA(void *attributes, int manualReset, int initialState, const char *name)
{
    (void)attributes; (void)name;
    pthread_mutex_lock(&lock);
    for (intptr_t i = 1; i <= MAX_EVENTS; i++) {
        if (!events[i].used) {
            events[i].used = 1;
            events[i].manual = manualReset;
            events[i].signaled = initialState;
            pthread_cond_init(&events[i].cond, 0);
            pthread_mutex_unlock(&lock);
            return (void *)i;
        }
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

static int set_state(void *h, int signaled)
{
    pthread_mutex_lock(&lock);
    struct event *e = lookup(h);
    if (e) {
        e->signaled = signaled;
        if (signaled) pthread_cond_broadcast(&e->cond);
    } else {
        last_error = ERROR_INVALID_HANDLE;
    }
    pthread_mutex_unlock(&lock);
    return e != 0;
}

int SetEvent(void *h) { return set_state(h, 1); }
int ResetEvent(void *h) { return set_state(h, 0); }

int CloseHandle(void *h)
{
    pthread_mutex_lock(&lock);
    struct event *e = lookup(h);
    if (e) {
        e->used = 0;
        e->signaled = 1;    /* wake any waiter; it then finds the handle gone */
        pthread_cond_broadcast(&e->cond);
    }
    pthread_mutex_unlock(&lock);
    return e != 0;
}

uint32_t WaitForSingleObject(void *h, uint32_t ms)
{
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += ms / 1000;
    until.tv_nsec += (long)(ms % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) { until.tv_sec++; until.tv_nsec -= 1000000000L; }

    pthread_mutex_lock(&lock);
    struct event *e = lookup(h);
    while (e && !e->signaled) {
        int rc = (ms == INFINITE) ? pthread_cond_wait(&e->cond, &lock)
                                  : pthread_cond_timedwait(&e->cond, &lock, &until);
        e = lookup(h);
        if (rc == ETIMEDOUT && e && !e->signaled) {
            pthread_mutex_unlock(&lock);
            return WAIT_TIMEOUT;
        }
    }
    if (!e) {
        last_error = ERROR_INVALID_HANDLE;
        pthread_mutex_unlock(&lock);
        return WAIT_FAILED;
    }
    if (!e->manual) e->signaled = 0;
    pthread_mutex_unlock(&lock);
    return WAIT_OBJECT_0;
}

uint32_t GetLastError(void) { return last_error; }
