/* Stand-in for iubi.exe, the program that this installer installs: it runs until it is killed. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
