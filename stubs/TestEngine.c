/*
 * Stand-in for the TestEngine library and the Bluetooth chip behind it, for machines that have
 * neither. It is not the real library: it keeps a small chip (28 PIO lines, two PS keys, the
 * LO level and IQ trim, HQ delivery) and answers every call that the program makes, appending a
 * trace line per call ("name(arguments) = result") to the file named by TESTENGINE_TRACE
 * (standard error when unset). TESTENGINE_OLD_CHIP set at open gives an older chip: no 32-bit PIO
 * commands and no crystal PS keys.
 */
#include <math.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define BC_FAILED 0
#define BC_SUCCESS 1
#define BC_ARG_ERR 2

#define PIO_LINES 0x0FFFFFFFu
#define PSKEY_ANA_FTRIM 0x1F6
#define PSKEY_ANA_FTRIM_OFFSET 0x2593
#define RADIO_STATUS_WORDS 11

static FILE *trace_file;
static uint32_t open_handle, last_handle;

static struct
{
    int old_chip, hq, status_asked;
    uint32_t direction, value;
    uint16_t ftrim, ftrim_offset, lo_level, iq_trim;
} chip;

static int trace(int result, const char *format, ...)
{
    FILE *out = trace_file ? trace_file : stderr;
    va_list args;
    va_start(args, format);
    vfprintf(out, format, args);
    va_end(args);
    fprintf(out, " = %d\n", result);
    fflush(out);
    return result;
}

/* BC_SUCCESS for the handle of the open engine, else BC_FAILED. */
static int check(uint32_t handle)
{
    return handle != 0 && handle == open_handle ? BC_SUCCESS : BC_FAILED;
}

uint32_t openTestEngine(const char *port)
{
    const char *path = getenv("TESTENGINE_TRACE");
    if (trace_file)
    {
        fclose(trace_file);
    }
    trace_file = path ? fopen(path, "a") : NULL;
    memset(&chip, 0, sizeof chip);
    chip.old_chip = getenv("TESTENGINE_OLD_CHIP") != NULL;
    chip.ftrim = 0x20;
    chip.lo_level = 13;
    chip.iq_trim = 0x149;
    open_handle = port && *port ? ++last_handle : 0;
    trace((int)open_handle, "openTestEngine(%s)", port ? port : "");
    return open_handle;
}

int closeTestEngine(uint32_t handle)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        open_handle = 0;
    }
    return trace(result, "closeTestEngine(%u)", handle);
}

int bccmdGetChipVersion(uint32_t handle, uint16_t *version)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        *version = chip.old_chip ? 0x1A03 : 0x2B07;
    }
    return trace(result, "bccmdGetChipVersion(0x%04X)", *version);
}

int hqActivate(uint32_t handle)
{
    int result = check(handle);
    chip.hq = chip.hq || result == BC_SUCCESS;
    return trace(result, "hqActivate()");
}

int hqDeactivate(uint32_t handle)
{
    int result = check(handle);
    chip.hq = chip.hq && result != BC_SUCCESS;
    return trace(result, "hqDeactivate()");
}

/* The 32-bit PIO commands: lines above 27 in the mask go to errLines and fail the call. */
static int check_pio32(uint32_t handle, uint32_t mask, uint32_t *errLines)
{
    if (check(handle) != BC_SUCCESS)
    {
        return BC_FAILED;
    }
    if (chip.old_chip)
    {
        return BC_ARG_ERR;
    }
    *errLines = mask & ~PIO_LINES;
    return *errLines ? BC_FAILED : BC_SUCCESS;
}

int bccmdMapPio32(uint32_t handle, uint32_t mask, uint32_t pios, uint32_t *errLines)
{
    int result = check_pio32(handle, mask, errLines);
    return trace(result, "bccmdMapPio32(0x%08X, 0x%08X, 0x%08X)", mask, pios, *errLines);
}

int bccmdSetPio32(uint32_t handle, uint32_t mask, uint32_t direction, uint32_t value, uint32_t *errLines)
{
    int result = check_pio32(handle, mask, errLines);
    if (result == BC_SUCCESS)
    {
        chip.direction = (chip.direction & ~mask) | (direction & mask);
        chip.value = (chip.value & ~mask) | (value & mask);
    }
    return trace(result, "bccmdSetPio32(0x%08X, 0x%08X, 0x%08X, 0x%08X)", mask, direction, value, *errLines);
}

int bccmdGetPio32(uint32_t handle, uint32_t *direction, uint32_t *value)
{
    uint32_t errLines;
    int result = check_pio32(handle, 0, &errLines);
    if (result == BC_SUCCESS)
    {
        *direction = chip.direction;
        *value = chip.value;
    }
    return trace(result, "bccmdGetPio32(0x%08X, 0x%08X)", *direction, *value);
}

/* The 16-bit PIO commands reach the low 16 lines; the masked lines become outputs. */
int bccmdSetPio(uint32_t handle, uint16_t mask, uint16_t value)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        chip.direction |= mask;
        chip.value = (chip.value & ~(uint32_t)mask) | (value & mask);
    }
    return trace(result, "bccmdSetPio(0x%04X, 0x%04X)", mask, value);
}

int bccmdGetPio(uint32_t handle, uint16_t *mask, uint16_t *value)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        *mask = (uint16_t)chip.direction;
        *value = (uint16_t)chip.value;
    }
    return trace(result, "bccmdGetPio(0x%04X, 0x%04X)", *mask, *value);
}

/* The one word of a PS key, or NULL where the chip lacks the key. */
static uint16_t *ps_key(uint32_t handle, uint32_t key)
{
    if (check(handle) != BC_SUCCESS || chip.old_chip)
    {
        return NULL;
    }
    return key == PSKEY_ANA_FTRIM ? &chip.ftrim : key == PSKEY_ANA_FTRIM_OFFSET ? &chip.ftrim_offset : NULL;
}

int psRead(uint32_t handle, uint32_t key, uint16_t store, uint16_t length, uint16_t *data, uint16_t *status)
{
    uint16_t *word = ps_key(handle, key);
    if (word && length > 0)
    {
        data[0] = *word;
    }
    return trace(word ? BC_SUCCESS : BC_FAILED, "psRead(0x%X, %u, %u)", key, store, length);
}

int psReadXtalOffset(uint32_t handle, int16_t *offset)
{
    uint16_t *word = ps_key(handle, PSKEY_ANA_FTRIM_OFFSET);
    if (word)
    {
        *offset = (int16_t)*word;
    }
    return trace(word ? BC_SUCCESS : BC_FAILED, "psReadXtalOffset(%d)", *offset);
}

int psWriteXtalOffset(uint32_t handle, int16_t offset)
{
    uint16_t *word = ps_key(handle, PSKEY_ANA_FTRIM_OFFSET);
    if (word)
    {
        *word = (uint16_t)offset;
    }
    return trace(word ? BC_SUCCESS : BC_FAILED, "psWriteXtalOffset(%d)", offset);
}

int radiotestCalcXtalOffset(double nominalFreq, double actualFreq, int16_t *offset)
{
    double ppm = nominalFreq != 0 ? round((actualFreq - nominalFreq) / nominalFreq * 1e6) : 0;
    int result = nominalFreq != 0 && actualFreq != 0 && ppm >= INT16_MIN && ppm <= INT16_MAX;
    if (result)
    {
        *offset = (int16_t)ppm;
    }
    return trace(result ? BC_SUCCESS : BC_FAILED, "radiotestCalcXtalOffset(%g, %g, %d)", nominalFreq, actualFreq, *offset);
}

int bccmdSetWarmReset(uint32_t handle, uint32_t timeout)
{
    return trace(check(handle), "bccmdSetWarmReset(%u)", timeout);
}

int radiotestRadioStatusArray(uint32_t handle)
{
    int result = check(handle);
    chip.status_asked = chip.status_asked || result == BC_SUCCESS;
    return trace(result, "radiotestRadioStatusArray()");
}

int hqGetRadioStatusArray(uint32_t handle, uint16_t *data, int timeout)
{
    int result = check(handle) == BC_SUCCESS && chip.hq && chip.status_asked ? BC_SUCCESS : BC_FAILED;
    if (result == BC_SUCCESS)
    {
        memset(data, 0, RADIO_STATUS_WORDS * sizeof *data);
        data[3] = chip.lo_level;
        data[4] = chip.iq_trim;
        chip.status_asked = 0;
    }
    return trace(result, "hqGetRadioStatusArray(%d)", timeout);
}

int radiotestSettle(uint32_t handle, uint16_t startChannel, uint16_t finishChannel)
{
    int result = check(handle) == BC_SUCCESS && chip.hq ? BC_SUCCESS : BC_FAILED;
    return trace(result, "radiotestSettle(%u, %u)", startChannel, finishChannel);
}

int radiotestCfgLoLvl(uint32_t handle, uint16_t level)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        chip.lo_level = level;
    }
    return trace(result, "radiotestCfgLoLvl(%u)", level);
}

int radiotestCfgIqTrim(uint32_t handle, uint16_t trim)
{
    int result = check(handle);
    if (result == BC_SUCCESS)
    {
        chip.iq_trim = trim;
    }
    return trace(result, "radiotestCfgIqTrim(0x%X)", trim);
}

/* The other radio tests only need the open engine. */
int radiotestDeepSleep(uint32_t handle)
{
    return trace(check(handle), "radiotestDeepSleep()");
}

int radiotestCtsRtsLb(uint32_t handle)
{
    return trace(check(handle), "radiotestCtsRtsLb()");
}

int radiotestPcmLb(uint32_t handle, uint16_t pcmMode)
{
    return trace(check(handle), "radiotestPcmLb(%u)", pcmMode);
}

int radiotestPcmLbIf(uint32_t handle, uint16_t pcmMode, uint16_t pcmInterface)
{
    return trace(check(handle), "radiotestPcmLbIf(%u, %u)", pcmMode, pcmInterface);
}

int radiotestPcmExtLb(uint32_t handle, uint16_t pcmMode)
{
    return trace(check(handle), "radiotestPcmExtLb(%u)", pcmMode);
}

int radiotestPcmExtLbIf(uint32_t handle, uint16_t pcmMode, uint16_t pcmInterface)
{
    return trace(check(handle), "radiotestPcmExtLbIf(%u, %u)", pcmMode, pcmInterface);
}

int radiotestPcmTone(uint32_t handle, uint16_t frequency, uint16_t amplitude, uint16_t dcOffset)
{
    return trace(check(handle), "radiotestPcmTone(%u, %u, %u)", frequency, amplitude, dcOffset);
}

int radiotestPcmToneIf(uint32_t handle, uint16_t frequency, uint16_t amplitude, uint16_t dcOffset, uint16_t pcmInterface)
{
    return trace(check(handle), "radiotestPcmToneIf(%u, %u, %u, %u)", frequency, amplitude, dcOffset, pcmInterface);
}

int radiotestPcmToneStereo(uint32_t handle, uint16_t frequency, uint16_t amplitude, uint16_t dcOffset, uint16_t channel)
{
    return trace(check(handle), "radiotestPcmToneStereo(%u, %u, %u, %u)", frequency, amplitude, dcOffset, channel);
}

int radiotestPcmTimingIn(uint32_t handle, uint16_t pioOut, uint16_t pcmIn)
{
    return trace(check(handle), "radiotestPcmTimingIn(%u, %u)", pioOut, pcmIn);
}

int radiotestPcmTimingInIf(uint32_t handle, uint16_t pioOut, uint16_t pcmIn, uint16_t pcmInterface)
{
    return trace(check(handle), "radiotestPcmTimingInIf(%u, %u, %u)", pioOut, pcmIn, pcmInterface);
}

int radiotestStereoCodecLB(uint32_t handle, uint16_t sampleRate, uint16_t route)
{
    return trace(check(handle), "radiotestStereoCodecLB(%u, %u)", sampleRate, route);
}

int radiotestCfgPkt(uint32_t handle, uint16_t packetType, uint16_t packetSize)
{
    return trace(check(handle), "radiotestCfgPkt(%u, %u)", packetType, packetSize);
}

int radiotestCfgBitError(uint32_t handle, uint32_t bitErrLimit, uint8_t reset)
{
    return trace(check(handle), "radiotestCfgBitError(%u, %u)", bitErrLimit, reset);
}

int radiotestCfgTxIf(uint32_t handle, int16_t offset)
{
    return trace(check(handle), "radiotestCfgTxIf(%d)", offset);
}

int radiotestCfgXtalFtrim(uint32_t handle, uint16_t trim)
{
    return trace(check(handle), "radiotestCfgXtalFtrim(0x%X)", trim);
}

int radiotestCfgUapLap(uint32_t handle, uint16_t uap, uint32_t lap)
{
    return trace(check(handle), "radiotestCfgUapLap(0x%X, 0x%X)", uap, lap);
}

int radiotestCfgTxTrim(uint32_t handle, uint16_t trim)
{
    return trace(check(handle), "radiotestCfgTxTrim(%u)", trim);
}

int radiotestCfgHoppingSeq(uint32_t handle, const uint16_t *channels)
{
    return trace(check(handle), "radiotestCfgHoppingSeq(0x%04X, 0x%04X, 0x%04X, 0x%04X, 0x%04X)",
                 channels[0], channels[1], channels[2], channels[3], channels[4]);
}

int radiotestCfgTxPaAtten(uint32_t handle, uint16_t attenuation)
{
    return trace(check(handle), "radiotestCfgTxPaAtten(%u)", attenuation);
}
