/*
 * Stand-in for the oleaut32.dll entry points the program calls, for Linux/Mono.
 * - OleCreatePropertyFrame: there are no property pages to show here; it answers E_NOTIMPL.
 */
#include <stdint.h>

int OleCreatePropertyFrame(void *owner, unsigned x, unsigned y, const uint16_t *caption, unsigned objects,
                           void **unknowns, unsigned pages, void *page_ids, unsigned lcid, unsigned reserved,
                           void *reserved_ptr)
{
    (void)owner; (void)x; (void)y; (void)caption; (void)objects; (void)unknowns;
    (void)pages; (void)page_ids; (void)lcid; (void)reserved; (void)reserved_ptr;
    return (int)0x80004001;     /* E_NOTIMPL */
}
