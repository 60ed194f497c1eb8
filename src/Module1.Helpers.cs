internal partial class Module1
{
        #region CLR-metadata


        /// <summary>
        /// Frees a heap block; the helpers below pass it one pointer each time, after any element
        /// destruction they need has already been done through DestroyStorage, DestroyAttribRange
        /// or DestroyTag.
        /// </summary>
        public static unsafe partial void delete(void* pointer);

        /// <summary>
        /// Copies count bytes from source to destination, with destinationSize giving the room at
        /// the destination; MoveBackwardPointers passes the same byte count for both.
        /// </summary>
        public static unsafe partial global::System.Int32 memmove_s(void* destination, global::System.UInt32 destinationSize, void* source, global::System.UInt32 count);

        /// <summary>
        /// The two SetFlags overloads differ only in the mask argument; ApplyIosBase uses the form
        /// without a mask.
        /// </summary>
        public static unsafe partial global::System.Int32 SetFlags(global::std.ios_base* iosBase, global::System.Int32 flags, global::System.Int32 mask);

        public static unsafe partial global::System.Int32 SetFlags(global::std.ios_base* iosBase, global::System.Int32 flags);

        public static unsafe partial global::System.Int32 CloseHandle(void* handle);

        public static unsafe partial void DestroyStorage(global::std.Storage* storage);

        /// <summary>
        /// The two AssignStorage overloads take either a character string or another Storage as the
        /// source; the copy helpers below always use the Storage form.
        /// </summary>
        public static unsafe partial global::std.Storage* AssignStorage(global::std.Storage* storage, sbyte* text);

        public static unsafe partial global::std.Storage* AssignStorage(global::std.Storage* storage, global::std.Storage* source);


        #endregion
        #region Helper-metadata


        /// <summary>
        /// Only _Ptr is read and handed to delete; allocator and count are ignored, so no
        /// per-element destruction happens here.
        /// </summary>
        internal static unsafe void DeallocateNode(global::std.ListAllocator* allocator, global::std.NodeList._Node* _Ptr, global::System.UInt32 count)
        {
            Module1.delete((void*)_Ptr);
        }


        /// <summary>
        /// The first 32-bit word of device holds the address of a Storage block; a zero word means
        /// nothing is held, and both the DestroyStorage and delete steps are skipped.
        /// </summary>
        internal static unsafe void DestroyDeviceArray(global::USBProgrammerDialog.Device* device)
        {
            if (*(global::System.UInt32*)device != 0U)
            {
                // Addresses are stored and read as 32-bit words here, as everywhere in this file,
                // so the word is cast straight back to a pointer.
                global::System.UInt32 deviceAddress = *(global::System.UInt32*)device;
                
                // The Storage is destroyed before its memory is freed, because DestroyStorage
                // still reads the block.
                Module1.DestroyStorage((global::std.Storage*)deviceAddress);
                Module1.delete((void*)deviceAddress);
            }
        }


        /// <summary>
        /// The event argument is not read; each timer tick simply polls the dialog's device once.
        /// </summary>
        internal static unsafe void HandleTimerEvent(global::USBProgrammerDialog* dialog, global::wxTimerEvent* timerEvent)
        {
            Module1.PollDevice(dialog);
        }


        /// <summary>
        /// The first byte of device acts as an open flag, with two 32-bit handles at offsets 4 and
        /// 8; when the flag is clear, nothing is closed.
        /// </summary>
        internal static unsafe void CloseTimerHandles(global::USBTimerDevice* device)
        {
            if (*(global::System.Byte*)device != (byte)0)
            {
                global::USBTimerDevice* hDeviceHandle = (global::USBTimerDevice*)((byte*)device + 8);
                // The handle at offset 8 is closed before the one at offset 4.
                Module1.CloseHandle((void*)*(global::System.UInt32*)hDeviceHandle);
                global::USBTimerDevice* hDevice = (global::USBTimerDevice*)((byte*)device + 4);
                // After both closes, each slot is set to all bits set and the flag is cleared, so
                // a repeated call finds the flag at zero and does nothing.
                Module1.CloseHandle((void*)*(global::System.UInt32*)hDevice);
                *(global::System.UInt32*)hDevice = uint.MaxValue;
                *(global::System.UInt32*)hDeviceHandle = uint.MaxValue;
                *(global::System.Byte*)device = (byte)0;
            }
        }


        /// <summary>
        /// Calls the one-argument SetFlags with 1 and returns the same stream pointer, so calls can
        /// be chained.
        /// </summary>
        internal static unsafe global::std.ios_base* ApplyIosBase(global::std.ios_base* _Iosbase)
        {
            Module1.SetFlags(_Iosbase, 1);
            return _Iosbase;
        }


        /// <summary>
        /// Moves the pointer range [_First, _Last) so that it ends at _Dest and returns the start
        /// of the moved block; memmove_s allows the source and destination to overlap.
        /// </summary>
        internal static unsafe global::usb_phx.Device** MoveBackwardPointers(global::usb_phx.Device** _First, global::usb_phx.Device** _Last, global::usb_phx.Device** _Dest)
        {
            global::System.Int32 _Count_bytes;
            global::usb_phx.Device** _Dest_base;
            // Pointers are 4 bytes wide, so the byte distance shifted right by 2 gives the element
            // count; for example, 12 bytes gives 3 pointers, and _Dest_base becomes _Dest minus
            // 12.
            global::System.Int32 _Num = (global::System.Int32)(((byte*)_Last - (byte*)_First) >> 2);
            _Count_bytes = _Num * 4;
            _Dest_base = (global::usb_phx.Device**)((byte*)_Dest - _Count_bytes);
            // An empty range skips the copy, but _Dest minus the byte count is still returned,
            // which is _Dest itself when the count is zero.
            if (_Num > 0)
            {
                Module1.memmove_s((void*)_Dest_base, (global::System.UInt32)_Count_bytes, (void*)_First, (global::System.UInt32)_Count_bytes);
            }
            return _Dest_base;
        }


        /// <summary>
        /// Frees the block whose address is the first 32-bit word of table.
        /// </summary>
        internal static unsafe void ReleaseTable(global::std.ChunkTable* table)
        {
            Module1.delete((void*)*(uint*)table);
        }


        /// <summary>
        /// Frees the block whose address is the first 32-bit word of holder.
        /// </summary>
        internal static unsafe void ReleaseBuffer(global::std.AuxContainerHolder* holder)
        {
            Module1.delete((void*)*(uint*)holder);
        }


        /// <summary>
        /// Allocates a 4-byte container that stores a back-pointer to holder, then stores the
        /// container's address in holder's first word and returns holder; _Al is not read.
        /// </summary>
        internal static unsafe global::std.AuxContainerHolder* AllocateAuxContainer(global::std.AuxContainerHolder* holder, global::std.Allocator* _Al)
        {
            void* memory = Module1.@new(4U);
            global::std._Aux_cont* container;
            global::std._Aux_cont* memoryBase = (global::std._Aux_cont*)memory;
            bool constructed = false;
            try
            {
                // If the allocation returned null, container stays null, and holder's first word
                // ends up as 0.
                if (memory != null)
                {
                    *(uint*)memory = (uint)holder;
                    container = (global::std._Aux_cont*)memory;
                }
                else
                {
                    container = null;
                }
                // The flag is set only after construction succeeds, so the finally block frees
                // memory only when an exception escaped before this point.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)memoryBase, memory);
                }
            }
            *(uint*)holder = (uint)container;
            return holder;
        }


        /// <summary>
        /// Copies _Right's attributes into target; both vectors keep first, last and end pointers
        /// at offsets 12, 16 and 20, and each element is 56 bytes, so counts are byte distances
        /// divided by 56.
        /// </summary>
        internal static unsafe global::std.AttribVector* AssignAttribVector(global::std.AttribVector* target, global::std.AttribVector* _Right)
        {
            // Self-assignment is a no-op, and target is returned unchanged.
            if (target != _Right)
            {
                global::XML_Attrib** targetFirst = (global::XML_Attrib**)((byte*)target + 12);
                global::XML_Attrib** targetLast = (global::XML_Attrib**)((byte*)target + 16);
                global::XML_Attrib** targetEnd = (global::XML_Attrib**)((byte*)target + 20);
                global::XML_Attrib* rightFirst = *(global::XML_Attrib**)((byte*)_Right + 12);
                global::XML_Attrib* rightLast = *(global::XML_Attrib**)((byte*)_Right + 16);
                // For example, a source span of 168 bytes gives a _Size of 3.
                global::System.Int32 _Size = (global::System.Int32)(((byte*)rightLast - (byte*)rightFirst) / 56);
                if (_Size == 0)
                {
                    // An empty source only clears target, and the buffer is not reallocated.
                    Module1.ClearAttributes(target);
                }
                else
                {
                    global::XML_Attrib* _First = *targetFirst;
                    global::XML_Attrib* _Oldlast = *targetLast;
                    global::System.Int32 _Oldsize = (global::System.Int32)(((byte*)_Oldlast - (byte*)_First) / 56);
                    // If the source fits in the existing elements, it is copied over them. The
                    // surplus tail goes to DestroyAttribRange, and last is moved to first + size * 56.
                    if ((global::System.UInt32)_Size <= (global::System.UInt32)_Oldsize)
                    {
                        global::XML_Attrib* _Newlast = Module1.CopyAttribRange(rightFirst, rightLast, _First, default, default, default);
                        Module1.DestroyAttribRange(target, _Newlast, *targetLast);
                        *targetLast = (global::XML_Attrib*)((byte*)*targetFirst + _Size * 56);
                    }
                    else
                    {
                        global::System.Int32 _Capacity;
                        // A null first pointer means no buffer has been allocated yet, so the
                        // capacity is 0 and the reallocation path is taken.
                        if (_First == null)
                        {
                            _Capacity = 0;
                        }
                        else
                        {
                            _Capacity = (global::System.Int32)(((byte*)*targetEnd - (byte*)_First) / 56);
                        }
                        // If the source fits in the capacity, the first _Oldsize elements are copied
                        // over, and ConstructAttribRange receives the rest for the space past the old
                        // last. For example, with old size 2 and new size 5, 2 elements are copied and
                        // 3 go to ConstructAttribRange.
                        if ((global::System.UInt32)_Size <= (global::System.UInt32)_Capacity)
                        {
                            global::XML_Attrib* _Mid = (global::XML_Attrib*)((byte*)rightFirst + _Oldsize * 56);
                            Module1.CopyAttribRange(rightFirst, _Mid, _First, default, default, default);
                            *targetLast = Module1.ConstructAttribRange(target, _Mid, rightLast, *targetLast);
                        }
                        else
                        {
                            // If the source is larger than the capacity, the old elements go to
                            // DestroyAttribRange and the buffer is deleted before AllocateAttributes is
                            // asked for _Size elements.
                            if (_First != null)
                            {
                                Module1.DestroyAttribRange(target, _First, _Oldlast);
                                Module1.delete((void*)*targetFirst);
                            }
                            // Only when AllocateAttributes reports success are the source elements
                            // constructed into the new buffer starting at first, with last set to
                            // the end that ConstructAttribRange returns.
                            if (Module1.AllocateAttributes(target, (global::System.UInt32)_Size))
                            {
                                *targetLast = Module1.ConstructAttribRange(target, rightFirst, rightLast, *targetFirst);
                            }
                        }
                    }
                }
            }
            return target;
        }


        /// <summary>
        /// Copy-assigns a whole tag: the Storage at the start of the tag, then the byte at offset
        /// 56 set to 1, then the attribute vector at 60 and the child tag vector at 84; child tags
        /// recurse through AssignTagVector, CopyTagRange and back into CopyTag.
        /// </summary>
        internal static unsafe global::XML_Tag* CopyTag(global::XML_Tag* target, global::XML_Tag* _Right)
        {
            Module1.AssignStorage((global::std.Storage*)target, (global::std.Storage*)_Right);
            *(global::System.Byte*)((byte*)target + 56) = (byte)1;
            Module1.AssignAttribVector((global::std.AttribVector*)((byte*)target + 60), (global::std.AttribVector*)((byte*)_Right + 60));
            Module1.AssignTagVector((global::std.TagVector*)((byte*)target + 84), (global::std.TagVector*)((byte*)_Right + 84));
            return target;
        }


        /// <summary>
        /// Works like AssignAttribVector, with the same pointer offsets but 108-byte XML_Tag
        /// elements; surplus or replaced tags are passed to DestroyTag one by one instead of
        /// through a range helper.
        /// </summary>
        internal static unsafe global::std.TagVector* AssignTagVector(global::std.TagVector* target, global::std.TagVector* _Right)
        {
            // Assigning a vector to itself changes nothing.
            if (target != _Right)
            {
                global::XML_Tag** targetFirst = (global::XML_Tag**)((byte*)target + 12);
                global::XML_Tag** targetLast = (global::XML_Tag**)((byte*)target + 16);
                global::XML_Tag** targetEnd = (global::XML_Tag**)((byte*)target + 20);
                global::XML_Tag* rightFirst = *(global::XML_Tag**)((byte*)_Right + 12);
                global::XML_Tag* rightLast = *(global::XML_Tag**)((byte*)_Right + 16);
                // For example, 216 bytes between the source pointers gives a _Size of 2.
                global::System.Int32 _Size = (global::System.Int32)(((byte*)rightLast - (byte*)rightFirst) / 108);
                if (_Size == 0)
                {
                    // An empty source only clears target.
                    Module1.ClearTags(target);
                }
                else
                {
                    global::XML_Tag* _First = *targetFirst;
                    global::XML_Tag* _Oldlast = *targetLast;
                    global::System.Int32 _Oldsize = (global::System.Int32)(((byte*)_Oldlast - (byte*)_First) / 108);
                    // For example, old size 4 and new size 3: three tags are copied over, and the
                    // fourth is passed to DestroyTag before last shrinks.
                    if ((global::System.UInt32)_Size <= (global::System.UInt32)_Oldsize)
                    {
                        global::XML_Tag* _Newlast = Module1.CopyTagRange(rightFirst, rightLast, _First);
                        global::XML_Tag* _Stop = *targetLast;
                        // Every tag from the new end up to the old last is passed to DestroyTag.
                        for (global::XML_Tag* tag = _Newlast; tag != _Stop; tag = (global::XML_Tag*)((byte*)tag + 108))
                        {
                            Module1.DestroyTag(tag);
                        }
                        *targetLast = (global::XML_Tag*)((byte*)*targetFirst + _Size * 108);
                    }
                    else
                    {
                        global::System.Int32 _Capacity;
                        if (_First == null)
                        {
                            _Capacity = 0;
                        }
                        else
                        {
                            _Capacity = (global::System.Int32)(((byte*)*targetEnd - (byte*)_First) / 108);
                        }
                        // For example, with old size 1, capacity 4 and new size 3, one tag is
                        // copied over the existing element, and two are constructed in the space
                        // past the old last.
                        if ((global::System.UInt32)_Size <= (global::System.UInt32)_Capacity)
                        {
                            global::XML_Tag* _Mid = (global::XML_Tag*)((byte*)rightFirst + _Oldsize * 108);
                            Module1.CopyTagRange(rightFirst, _Mid, _First);
                            *targetLast = Module1.ConstructTagRange(target, _Mid, rightLast, *targetLast);
                        }
                        else
                        {
                            if (_First != null)
                            {
                                // Every old tag is passed to DestroyTag before the buffer is deleted.
                                for (global::XML_Tag* tag = _First; tag != _Oldlast; tag = (global::XML_Tag*)((byte*)tag + 108))
                                {
                                    Module1.DestroyTag(tag);
                                }
                                Module1.delete((void*)*targetFirst);
                            }
                            // New tags are constructed only if AllocateTags succeeds; last then
                            // becomes the end that ConstructTagRange returns.
                            if (Module1.AllocateTags(target, (global::System.UInt32)_Size))
                            {
                                *targetLast = Module1.ConstructTagRange(target, rightFirst, rightLast, *targetFirst);
                            }
                        }
                    }
                }
            }
            return target;
        }


        /// <summary>
        /// Copy-assigns tags from [_First, _Last) to _Dest in forward order, and returns _Dest plus
        /// count times 108, which is computed before the loop; an empty range returns _Dest.
        /// </summary>
        internal static unsafe global::XML_Tag* CopyTagRange(global::XML_Tag* _First, global::XML_Tag* _Last, global::XML_Tag* _Dest)
        {
            global::XML_Tag* _Dest_base = (global::XML_Tag*)((byte*)_Dest + ((byte*)_Last - (byte*)_First) / 108 * 108);
            if (_First != _Last)
            {
                // The fixed byte offset from source to destination keeps the i-th source tag
                // paired with the i-th destination tag while only _First advances; for example, 3
                // tags copied to D give a return value of D+324.
                long _Dest_offset = (byte*)_Dest - (byte*)_First;
                do
                {
                    Module1.CopyTag((global::XML_Tag*)((byte*)_First + _Dest_offset), _First);
                    _First = (global::XML_Tag*)((byte*)_First + 108);
                } while (_First != _Last);
            }
            return _Dest_base;
        }


        /// <summary>
        /// Copies 56-byte attributes forward, each one holding two Storage fields at offsets 0 and
        /// 28; the three tag parameters are not read, and the return value is _Dest plus count
        /// times 56.
        /// </summary>
        internal static unsafe global::XML_Attrib* CopyAttribRange(global::XML_Attrib* _First, global::XML_Attrib* _Last, global::XML_Attrib* _Dest, global::std.random_access_iterator_tag iteratorCategory, global::std._Nonscalar_ptr_iterator_tag pointerCategory, global::std._Range_checked_iterator_tag rangeCheck)
        {
            global::XML_Attrib* _Dest_base = (global::XML_Attrib*)((byte*)_Dest + ((byte*)_Last - (byte*)_First) / 56 * 56);
            if (_First != _Last)
            {
                long _Dest_offset = (byte*)_Dest - (byte*)_First;
                do
                {
                    Module1.AssignStorage((global::std.Storage*)((byte*)_First + _Dest_offset), (global::std.Storage*)_First);
                    byte* _Src_inner = (byte*)_First + 28;
                    Module1.AssignStorage((global::std.Storage*)(_Src_inner + _Dest_offset), (global::std.Storage*)_Src_inner);
                    _First = (global::XML_Attrib*)((byte*)_First + 56);
                } while (_First != _Last);
            }
            return _Dest_base;
        }


        /// <summary>
        /// Assigns the same tag _Val to every 108-byte slot in [_First, _Last) using CopyTag's
        /// steps; an empty range does nothing.
        /// </summary>
        internal static unsafe void FillTags(global::XML_Tag* _First, global::XML_Tag* _Last, global::XML_Tag* _Val)
        {
            if (_First != _Last)
            {
                // The addresses of _Val's two vectors are computed once, outside the loop, because
                // they are the same on every pass.
                global::std.AttribVector* _Val_1 = (global::std.AttribVector*)((byte*)_Val + 60);
                global::std.TagVector* _Val_2 = (global::std.TagVector*)((byte*)_Val + 84);
                do
                {
                    Module1.AssignStorage((global::std.Storage*)_First, (global::std.Storage*)_Val);
                    *(global::System.Byte*)((byte*)_First + 56) = (byte)1;
                    Module1.AssignAttribVector((global::std.AttribVector*)((byte*)_First + 60), _Val_1);
                    Module1.AssignTagVector((global::std.TagVector*)((byte*)_First + 84), _Val_2);
                    _First = (global::XML_Tag*)((byte*)_First + 108);
                } while (_First != _Last);
            }
        }


        /// <summary>
        /// Copy-constructs _Val into the raw slot at _Ptr; a null _Ptr skips construction, and
        /// element is not read.
        /// </summary>
        internal static unsafe void ConstructTag(global::std.ElementRef* element, global::XML_Tag* _Ptr, global::XML_Tag* _Val)
        {
            void* _Ptr_oldval = (void*)_Ptr;
            global::XML_Tag* _Ptr_base = _Ptr;
            bool constructed = false;
            try
            {
                if (_Ptr != null)
                {
                    Module1.CopyConstructTag(_Ptr, _Val);
                }
                constructed = true;
            }
            finally
            {
                // _Ptr is freed only when the CopyConstructTag call throws.
                if (!constructed)
                {
                    Module1.delete((void*)_Ptr_base, _Ptr_oldval);
                }
            }
        }


        /// <summary>
        /// Copy-assigns tags backward, so that [_First, _Last) ends at _Dest, and returns the first
        /// destination tag; for example, 2 tags written to D land at D-216 and D-108, and D-216 is
        /// returned.
        /// </summary>
        internal static unsafe global::XML_Tag* CopyTagsBackward(global::XML_Tag* _First, global::XML_Tag* _Last, global::XML_Tag* _Dest, global::std.forward_iterator_tag iteratorCategory, global::std._Nonscalar_ptr_iterator_tag pointerCategory, global::std._Range_checked_iterator_tag rangeCheck)
        {
            // An empty range returns _Dest unchanged; the three tag parameters are never read.
            if (_First != _Last)
            {
                do
                {
                    // Going from the last tag toward the first lets the destination overlap the
                    // source's tail when elements shift toward higher addresses.
                    _Last = (global::XML_Tag*)((byte*)_Last - 108);
                    _Dest = (global::XML_Tag*)((byte*)_Dest - 108);
                    Module1.AssignStorage((global::std.Storage*)_Dest, (global::std.Storage*)_Last);
                    *(global::System.Byte*)((byte*)_Dest + 56) = (byte)1;
                    Module1.AssignAttribVector((global::std.AttribVector*)((byte*)_Dest + 60), (global::std.AttribVector*)((byte*)_Last + 60));
                    Module1.AssignTagVector((global::std.TagVector*)((byte*)_Dest + 84), (global::std.TagVector*)((byte*)_Last + 84));
                } while (_Last != _First);
            }
            return _Dest;
        }
        #endregion
}
