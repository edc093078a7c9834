/*
 * Stand-in for the register maker's native library (Facit495.dll, HuginAlpha.dll) and the fiscal
 * register behind it on the serial port, neither of which can be had on this machine. It holds
 * only the six functions that FacitCom and HuginPOS call. The register's memory is a text file:
 * the port name given to gfiPortInit is its path. It holds one product a line, the product's line
 * as the product file gave it, a tab, and the whole quantity sold since the last clear; a sale
 * rung on the register is a raise of that number. PRODUCT_FILE, the product file's name in the
 * working folder, is given when this file is compiled.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifndef PRODUCT_FILE
#error "compile with -DPRODUCT_FILE='\"<name>.txt\"'"
#endif

static char port[4096];

/* The whole file as one string, or NULL when it can't be read. */
static char *read_all(const char *path)
{
    FILE *file = fopen(path, "rb");
    char *text = NULL;
    size_t length = 0, got;

    if (!file)
        return NULL;
    do {
        text = realloc(text, length + 4097);
        got = fread(text + length, 1, 4096, file);
        length += got;
    } while (got == 4096);
    text[length] = '\0';
    fclose(file);
    return text;
}

short gfiPortInit(const char *PDeviceName, int PBaudrate, int PDataBits, int PStopBits,
                  int PRts, int BDtr, int PXor, int PBreak)
{
    snprintf(port, sizeof port, "%s", PDeviceName);
    return 1;
}

/* 1 when the memory file exists and can be read, else 0. A read-only memory is a register that
 * answers reports but refuses to take products or to clear its sales. */
short gfiPortOpen(short RegID)
{
    FILE *memory = fopen(port, "r");

    if (!memory)
        return 0;
    fclose(memory);
    return 1;
}

short gfiPortClose(void)
{
    return 1;
}

/* The product file's lines become the register's products, each with 0 sold; 0 when it has none. */
short gfiProgramPluNewWrite(short RegID)
{
    char *text = read_all(PRODUCT_FILE);
    char *line = text ? strtok(text, "\r\n") : NULL;
    FILE *memory = NULL;

    if (line)
        memory = fopen(port, "w");
    if (!memory) {
        free(text);
        return 0;
    }
    for (; line; line = strtok(NULL, "\r\n"))
        fprintf(memory, "%s\t0\n", line);
    fclose(memory);
    free(text);
    return 1;
}

/* Writes the product file anew with the memory's sold lines; 1 when there was at least one. */
short gfiReportPluX(short RegID)
{
    char *text = read_all(port);
    FILE *report = text ? fopen(PRODUCT_FILE, "w") : NULL;
    char *line, *tab;
    short sold = 0;

    if (!report) {
        free(text);
        return 0;
    }
    for (line = strtok(text, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        tab = strrchr(line, '\t');
        if (tab && strtol(tab + 1, NULL, 10) > 0) {
            fprintf(report, "%s\n", line);
            sold = 1;
        }
    }
    fclose(report);
    free(text);
    return sold;
}

/* Sets every quantity sold to 0. */
short gfiProgramPluSalesClearOnly(short RegID)
{
    char *text = read_all(port);
    FILE *memory = text ? fopen(port, "w") : NULL;
    char *line, *tab;

    if (!memory) {
        free(text);
        return 0;
    }
    for (line = strtok(text, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        tab = strrchr(line, '\t');
        if (tab)
            *tab = '\0';
        fprintf(memory, "%s\t0\n", line);
    }
    fclose(memory);
    free(text);
    return 1;
}
