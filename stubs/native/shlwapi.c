/* Stand-in for shlwapi.dll's StrCmpLogicalW: compares two UTF-16 strings the way Explorer orders file names, digits by their numeric value and letters without regard to case. */
#include <stdint.h>
#include <wctype.h>

static int is_digit(uint16_t c)
{
    return c >= '0' && c <= '9';
}

int StrCmpLogicalW(const uint16_t *x, const uint16_t *y)
{
    while (*x && *y)
    {
        if (is_digit(*x) && is_digit(*y))
        {
            while (*x == '0')
                x++;
            while (*y == '0')
                y++;
            const uint16_t *ex = x, *ey = y;
            while (is_digit(*ex))
                ex++;
            while (is_digit(*ey))
                ey++;
            /* the longer number is the larger; equal lengths compare digit by digit */
            if (ex - x != ey - y)
                return ex - x < ey - y ? -1 : 1;
            for (; x < ex; x++, y++)
                if (*x != *y)
                    return *x < *y ? -1 : 1;
            continue;
        }
        wint_t a = towlower(*x), b = towlower(*y);
        if (a != b)
            return a < b ? -1 : 1;
        x++;
        y++;
    }
    return *x ? 1 : (*y ? -1 : 0);
}
