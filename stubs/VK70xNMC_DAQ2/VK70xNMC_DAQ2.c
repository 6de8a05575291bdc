/*
 * STAND-IN for the VK70xNMC acquisition card's native library VK70xNMC_DAQ2.dll (a device).
 * It is not the vendor library: it opens no socket and talks to no card. It only answers the
 * calls that CommonLib/DAQ/VK70xNMC.cs makes.
 *
 * Connected cards: after Server_TCPOpen, the addresses listed in the environment variable
 * VK70XNMC_CARDS (comma-separated, default "127.0.0.1") are reported as connected, in that order.
 * Server_TCPClose drops them all.
 *
 * Signal: VK70xNMC_GetFourChannel fills the samples due since VK70xNMC_StartSampling at the
 * sampling rate given to VK70xNMC_Initialize (at most rsamplenum), the four channels
 * interleaved (ch0 ch1 ch2 ch3 ch0 ...), and returns that count per channel (0 if none is due).
 * Channels 0 and 1 carry the tone s1(t) = 0.05 * sin(2 pi 1000 t), channels 2 and 3 the tone
 * s2(t) = 0.05 * sin(2 pi 2000 t); channels 0/2 are scaled by 0.2 and 1/3 by 100, the gains that
 * PostData divides out again.
 * If the environment variable VK70XNMC_FAIL is set, every read fails (returns 0).
 *
 * Build (the csproj does it after every build):
 *   gcc -shared -fPIC -O2 -o <program folder>/libVK70xNMC_DAQ2.so VK70xNMC_DAQ2.c -lm
 */
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_CARDS 100
#define ADDR_LEN 128

static char addrs[MAX_CARDS][ADDR_LEN];
static int card_count = 0;
static int sample_rate[MAX_CARDS];
static long long sample_pos[MAX_CARDS];
static double start_time[MAX_CARDS];

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static int valid(int mci) { return mci >= 0 && mci < card_count; }

int Server_TCPOpen(int portnumber)
{
    const char *list = getenv("VK70XNMC_CARDS");
    char buf[MAX_CARDS * ADDR_LEN];
    char *tok, *save = NULL;

    strncpy(buf, list && *list ? list : "127.0.0.1", sizeof buf - 1);
    buf[sizeof buf - 1] = 0;
    card_count = 0;
    for (tok = strtok_r(buf, ",", &save); tok && card_count < MAX_CARDS; tok = strtok_r(NULL, ",", &save)) {
        strncpy(addrs[card_count], tok, ADDR_LEN - 1);
        addrs[card_count][ADDR_LEN - 1] = 0;
        card_count++;
    }
    return 0;
}

int Server_TCPClose(int portnumber)
{
    card_count = 0;
    return 0;
}

int Server_Get_ConnectedClientNumbers(int *cnum)
{
    *cnum = card_count;
    return 0;
}

int Server_Get_ConnectedClientHandle(int mci, int *ihadble, char *ipadr)
{
    if (!valid(mci)) return -1;
    *ihadble = mci;
    strcpy(ipadr, addrs[mci]);
    return 0;
}

int VK70xNMC_Set_SystemMode(int mci, int modelval, int samplemethod, int sdfilefmt)
{
    return valid(mci) ? 0 : -1;
}

int VK70xNMC_Initialize(int mci, double refvol, int bitmode, int sr, int volrg15, int volrg26, int volrg37, int volrg48)
{
    if (!valid(mci)) return -1;
    sample_rate[mci] = sr;
    return 0;
}

int VK70xNMC_StartSampling(int mci)
{
    if (!valid(mci)) return -1;
    sample_pos[mci] = 0;
    start_time[mci] = now();
    return 0;
}

int VK70xNMC_StopSampling(int mci)
{
    return valid(mci) ? 0 : -1;
}

int VK70xNMC_GetFourChannel(int mci, double *adcbuffer, int rsamplenum)
{
    int i, n;
    if (!valid(mci) || sample_rate[mci] <= 0 || getenv("VK70XNMC_FAIL")) return 0;
    n = (int)((long long)((now() - start_time[mci]) * sample_rate[mci]) - sample_pos[mci]);
    if (n > rsamplenum) n = rsamplenum;
    if (n <= 0) return 0;
    for (i = 0; i < n; i++) {
        double t = (double)(sample_pos[mci] + i) / sample_rate[mci];
        double s1 = 0.05 * sin(2 * M_PI * 1000 * t);
        double s2 = 0.05 * sin(2 * M_PI * 2000 * t);
        adcbuffer[4 * i + 0] = s1 * 0.2;
        adcbuffer[4 * i + 1] = s1 * 100;
        adcbuffer[4 * i + 2] = s2 * 0.2;
        adcbuffer[4 * i + 3] = s2 * 100;
    }
    sample_pos[mci] += n;
    return n;
}
