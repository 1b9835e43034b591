/*
 * Stand-in for Windows' kernel32, which Linux lacks. It holds the one function that the library's
 * code calls, GetDiskFreeSpaceA (SystemAPI.FreeDiskSpace and SystemAPI.BytesPerSector), answered
 * from statvfs. Built by stubs/Stubs.csproj into libkernel32.dll.so, which .NET finds for "kernel32.dll".
 */
#include <sys/statvfs.h>

/* A Windows drive root such as C:\ stands for / */
static const char *LinuxPath(const char *root)
{
    if (root[0] != '\0' && root[1] == ':' && (root[2] == '\0' || ((root[2] == '\\' || root[2] == '/') && root[3] == '\0')))
        return "/";
    return root;
}

/* Returns 0 with errno set when the path cannot be read, 1 with the disk's figures otherwise. */
int GetDiskFreeSpaceA(const char *rootPathName, int *sectorsPerCluster, int *bytesPerSector,
                      int *numberOfFreeClusters, int *totalNumberOfClusters)
{
    struct statvfs disk;

    if (statvfs(LinuxPath(rootPathName), &disk) != 0)
        return 0;

    *sectorsPerCluster = 1;
    *bytesPerSector = (int)disk.f_frsize;
    *numberOfFreeClusters = (int)disk.f_bavail;
    *totalNumberOfClusters = (int)disk.f_blocks;
    return 1;
}
