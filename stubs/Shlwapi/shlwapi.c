/* Stand-in for the Windows shell's path functions (shlwapi.dll) that the layer imports, for Mono
 * on Linux, where the build compiles this file into libshlwapi.so and ZaldeLix.dll.config maps
 * shlwapi.dll to it. Mono passes the strings as the imports declare them: PathMatchSpecW gets
 * UTF-16 (CharSet.Unicode), PathRelativePathToW gets UTF-8 (CharSet.Auto is ANSI, that is UTF-8,
 * on Linux). Paths use '/' and compare with case, as the file system does; wildcards compare
 * without case, as on Windows. */
#include <stdint.h>
#include <string.h>

#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define MAX_PATH 260

static uint16_t lower16(uint16_t c)
{
    return (c >= 'A' && c <= 'Z') ? (uint16_t)(c + 32) : c;
}

/* '*' matches any run of characters, '?' any one character. */
static int match(const uint16_t *name, const uint16_t *spec, const uint16_t *specEnd)
{
    while (spec < specEnd)
    {
        if (*spec == '*')
        {
            while (spec < specEnd && *spec == '*')
                spec++;
            if (spec == specEnd)
                return 1;
            for (; *name; name++)
                if (match(name, spec, specEnd))
                    return 1;
            return 0;
        }
        if (!*name)
            return 0;
        if (*spec != '?' && lower16(*spec) != lower16(*name))
            return 0;
        spec++;
        name++;
    }
    return *name == 0;
}

/* True when the file name matches the spec, or one of the specs it lists with ';' ("*.dwg;*.dxf"),
 * leading blanks of each ignored; "*.*" matches names without a dot too. */
int PathMatchSpecW(const uint16_t *file, const uint16_t *spec)
{
    if (!file || !spec)
        return 0;
    while (*spec)
    {
        while (*spec == ' ')
            spec++;
        const uint16_t *end = spec;
        while (*end && *end != ';')
            end++;
        if (end - spec == 3 && spec[0] == '*' && spec[1] == '.' && spec[2] == '*')
            return 1;
        if (end > spec && match(file, spec, end))
            return 1;
        spec = *end ? end + 1 : end;
    }
    return 0;
}

/* The folder part of a path: all of it for a folder, up to the last '/' for a file. */
static size_t folder_length(const char *path, int attributes)
{
    size_t length = strlen(path);
    if (attributes & FILE_ATTRIBUTE_DIRECTORY)
    {
        while (length > 1 && path[length - 1] == '/')
            length--;
        return length;
    }
    while (length > 0 && path[length - 1] != '/')
        length--;
    return length > 1 ? length - 1 : length;
}

/* The path of 'to' relative to 'from' ("./a.dwg", "../b/a.dwg"), in a buffer of MAX_PATH
 * characters; false when the two are not both absolute or the result does not fit. */
int PathRelativePathToW(char *result, const char *from, int fromAttributes, const char *to, int toAttributes)
{
    if (!result || !from || !to || from[0] != '/' || to[0] != '/')
        return 0;
    size_t fromLength = folder_length(from, fromAttributes);
    size_t common = 0;
    size_t i = 0;
    /* The longest common run of whole folders. */
    while (i < fromLength && to[i] && from[i] == to[i])
    {
        i++;
        if (from[i - 1] == '/')
            common = i;
    }
    if (i == fromLength && (to[i] == '/' || to[i] == 0))
        common = i;
    char buffer[MAX_PATH * 4];
    size_t length = 0;
    int ups = 0;
    for (size_t j = common; j < fromLength; j++)
        if (from[j] != '/' && (j == common || from[j - 1] == '/'))
            ups++;
    if (ups == 0)
    {
        buffer[length++] = '.';
    }
    for (int k = 0; k < ups; k++)
    {
        if (length + 3 >= sizeof buffer)
            return 0;
        if (k > 0)
            buffer[length++] = '/';
        buffer[length++] = '.';
        buffer[length++] = '.';
    }
    const char *rest = to + common;
    while (*rest == '/')
        rest++;
    if (*rest)
    {
        size_t restLength = strlen(rest);
        if (length + 1 + restLength >= sizeof buffer)
            return 0;
        buffer[length++] = '/';
        memcpy(buffer + length, rest, restLength);
        length += restLength;
    }
    buffer[length] = 0;
    if (length >= MAX_PATH)
        return 0;
    memcpy(result, buffer, length + 1);
    return 1;
}
