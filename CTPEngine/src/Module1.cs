/*
 * Implements, in managed code over raw native memory, the parts of C++ standard-library objects
 * the engine uses: wide and narrow strings with a small inline buffer, char vectors, a stream
 * buffer over a CRT file, locales, and a byte serializer. Each object is reached through fixed
 * byte offsets. Strings keep their characters or a heap pointer at 0, the size at 16 and the
 * capacity at 20, and use the heap pointer once capacity reaches 8 wide or 16 narrow characters.
 * Constructors write the empty inline state before any assign call, and tidy or move routines free
 * a heap buffer before resetting that state. The file-buffer routines share fields from offset 60
 * to 84, and the serializer appends each value's bytes in memory order to a byte vector.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Takes a pointer to a string pointer and dereferences it once. A null inner pointer gives
	/// null; otherwise the characters up to the first zero are copied into a new managed string.
	/// </summary>
	internal static unsafe string MarshalToString(char** fromObject)
	{
		char* text = *fromObject;
		if (text == null)
		{
			return null;
		}
		return new string(text);
	}

	/// <summary>
	/// Writes the empty inline state first (capacity 7, size 0, terminator at 0) so that
	/// AssignWideString starts from a valid empty string and has no old heap buffer to free.
	/// </summary>
	internal static unsafe std.WideString* ConstructWideString(std.WideString* target, char* text, uint count)
	{
		*(uint*)((byte*)target + 20) = 7;
		*(uint*)((byte*)target + 16) = 0;
		*(char*)target = '\0';
		AssignWideString(target, text, count);
		return target;
	}

	/// <summary>
	/// The buffer's only field is the array pointer at offset 0. GetCharBuffer reads it,
	/// DestroyCharBuffer deletes it, and ReleaseCharBuffer nulls it so the caller takes ownership
	/// of the array.
	/// </summary>
	internal static unsafe msclr.interop.details.CharBuffer* ConstructCharBuffer(msclr.interop.details.CharBuffer* buffer, uint size)
	{
		*(sbyte**)buffer = (sbyte*)AllocateArray(size);
		return buffer;
	}

	internal static unsafe void DestroyCharBuffer(msclr.interop.details.CharBuffer* buffer)
	{
		DeleteArray(*(sbyte**)buffer);
	}

	internal static unsafe sbyte* GetCharBuffer(msclr.interop.details.CharBuffer* buffer)
	{
		return *(sbyte**)buffer;
	}

	internal static unsafe sbyte* ReleaseCharBuffer(msclr.interop.details.CharBuffer* buffer)
	{
		// Nulling the field after reading it stops a later DestroyCharBuffer from deleting the
		// array that is now returned to the caller.
		sbyte* data = *(sbyte**)buffer;
		*(sbyte**)buffer = null;
		return data;
	}

	/// <summary>
	/// The vector holds first, last and end pointers at offsets 0, 4 and 8, so the size is last
	/// minus first. For example, first at 0x1000 and last at 0x1005 gives 5.
	/// </summary>
	internal static unsafe uint CharVectorSize(std.CharVector* vector)
	{
		return (uint)(*(sbyte**)((byte*)vector + 4) - *(sbyte**)vector);
	}

	internal static unsafe sbyte* CharVectorFirst(std.CharVector* vector)
	{
		return *(sbyte**)vector;
	}

	internal static unsafe std.CharVectorIterator* CharVectorBegin(std.CharVector* vector, std.CharVectorIterator* result)
	{
		*(sbyte**)result = *(sbyte**)vector;
		return result;
	}

	internal static unsafe sbyte* CharVectorIteratorPointer(std.CharVectorIterator* iterator)
	{
		return *(sbyte**)iterator;
	}

	/// <summary>
	/// Only the raw pointer is stored; the container argument is not read.
	/// </summary>
	internal static unsafe std.CharVectorIterator* ConstructCharVectorIterator(std.CharVectorIterator* iterator, sbyte* pointer, std._Container_base0* vector)
	{
		*(sbyte**)iterator = pointer;
		return iterator;
	}

	internal static unsafe sbyte* CharVectorConstIteratorPointer(std.CharVectorConstIterator* iterator)
	{
		return *(sbyte**)iterator;
	}

	internal static unsafe std.CharVectorConstIterator* ConstructCharVectorConstIterator(std.CharVectorConstIterator* iterator, sbyte* pointer, std._Container_base0* vector)
	{
		*(sbyte**)iterator = pointer;
		return iterator;
	}

	internal static unsafe string WideToString(char* fromObject)
	{
		string result;
		if (fromObject == null)
		{
			result = null;
		}
		else
		{
			result = new string(fromObject);
		}
		return result;
	}

	internal static unsafe void AdoptIterator(std._Iterator_base0* iterator, void* parent)
	{
	}

	/// <summary>
	/// The data pointer is the heap pointer when capacity is 8 or more, else the inline buffer at
	/// offset 0. True only for an address in [data, data + size): with size 5, data + 4 is inside
	/// but data + 5, the terminator slot, is not.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideStringInside(std.WideString* str, char* pointer)
	{
		if (pointer != null)
		{
			uint capacity = *(uint*)((byte*)str + 20);
			char* data = 8u <= capacity ? *(char**)str : (char*)str;
			if (pointer >= data && data + *(uint*)((byte*)str + 16) > pointer)
			{
				return true;
			}
		}
		return false;
	}

	internal static unsafe std.WideCharAllocator* ConstructWideAllocator(std.WideCharAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe std.WideStringAllocBase* ConstructWideStringAllocBase(std.WideStringAllocBase* allocBase, std.WideCharAllocator* allocator)
	{
		return allocBase;
	}

	internal static unsafe std.WideCharAllocator* ConstructWideAllocator(std.WideCharAllocator* allocator, std.WideCharAllocator* other)
	{
		return allocator;
	}

	internal static unsafe uint WideStringSize(std.WideString* str)
	{
		return *(uint*)((byte*)str + 16);
	}

	internal static unsafe uint WideAllocatorMaxSize(std.WideCharAllocator* allocator)
	{
		// 2147483647 is uint.MaxValue / 2, the most 2-byte characters a 32-bit byte count can
		// describe; WideStringMaxSize returns one less.
		return 2147483647u;
	}

	internal static unsafe uint WideStringMaxSize(std.WideString* str)
	{
		return 2147483646u;
	}

	internal static unsafe char* AllocateWideChars(std.WideCharAllocator* allocator, uint count)
	{
		return AllocateWide(count, (char*)null);
	}

	/// <summary>
	/// Shifting the count left by one turns characters into bytes: 10 characters move 20 bytes.
	/// MoveWideChars does the same.
	/// </summary>
	internal static unsafe char* wmemmove(char* destination, char* source, uint count)
	{
		return (char*)memmove((void*)destination, (void*)source, count << 1);
	}

	internal static unsafe char* MoveWideChars(char* destination, char* source, uint count)
	{
		return (char*)memmove((void*)destination, (void*)source, count << 1);
	}

	internal static unsafe void DestroyWideStringAllocBase(std.WideStringAllocBase* allocBase)
	{
	}

	internal static unsafe void DeallocateWideChars(std.WideCharAllocator* allocator, char* pointer, uint count)
	{
		delete((void*)pointer);
	}

	internal static unsafe void AssignWideChar(char* left, char* right)
	{
		*left = *right;
	}

	/// <summary>
	/// Writes the new size and then a zero at data[newSize], taken from the inline or heap buffer
	/// by the same capacity test, so newSize must not exceed the capacity.
	/// </summary>
	internal static unsafe void SetWideStringEnd(std.WideString* str, uint newSize)
	{
		*(uint*)((byte*)str + 16) = newSize;
		char* data = 8u <= *(uint*)((byte*)str + 20) ? *(char**)str : (char*)str;
		data[newSize] = '\0';
	}

	/// <summary>
	/// Frees the heap buffer only when capacity shows one is in use, then restores the empty inline
	/// state so the string can be reused or destroyed again.
	/// </summary>
	internal static unsafe void TidyWideString(std.WideString* str)
	{
		if (8u <= *(uint*)((byte*)str + 20))
		{
			delete(*(void**)str);
		}
		*(uint*)((byte*)str + 20) = 7;
		*(uint*)((byte*)str + 16) = 0;
		*(char*)str = '\0';
	}

	internal static unsafe std.CharAllocator* ConstructCharAllocator(std.CharAllocator* allocator, std.CharAllocator* other)
	{
		return allocator;
	}

	/// <summary>
	/// The CRT file pointer sits at offset 84. Lock and unlock are skipped when the buffer has no
	/// file.
	/// </summary>
	internal static unsafe void LockFileBuffer(std.FileBuffer* buffer)
	{
		_iobuf* file = *(_iobuf**)((byte*)buffer + 84);
		if (file != null)
		{
			_lock_file(file);
		}
	}

	internal static unsafe void UnlockFileBuffer(std.FileBuffer* buffer)
	{
		_iobuf* file = *(_iobuf**)((byte*)buffer + 84);
		if (file != null)
		{
			_unlock_file(file);
		}
	}

	/// <summary>
	/// Handles a put-back. If a character before the get position equals meta, or meta is -1 (end
	/// of file), the position steps back, and 0 is returned for -1 so the result is not end of
	/// file.
	/// </summary>
	internal static unsafe int FileBufferPutBackFail(std.FileBuffer* buffer, int meta)
	{
		std.StreamBuffer* stream = (std.StreamBuffer*)buffer;
		if (StreamBufferGetNext(stream) != null && StreamBufferGetBegin(stream) < StreamBufferGetNext(stream))
		{
			if (meta == -1 || (byte)StreamBufferGetNext(stream)[-1] == meta)
			{
				StreamBufferDecrementGet(stream);
				return meta == -1 ? 0 : meta;
			}
		}
		_iobuf* file = *(_iobuf**)((byte*)buffer + 84);
		// Otherwise a real character is pushed back. ungetc is tried only when no converter is
		// stored at offset 68. After that, the one-byte slot at offset 72 is used unless reading
		// is already in it, because a second put-back would overwrite it.
		if (file != null && meta != -1)
		{
			if (*(void**)((byte*)buffer + 68) == null && ungetc((byte)meta, file) != -1)
			{
				return meta;
			}
			sbyte* putBack = (sbyte*)buffer + 72;
			if (StreamBufferGetNext(stream) != putBack)
			{
				*putBack = (sbyte)meta;
				FileBufferSetBack(buffer);
				return meta;
			}
		}
		return -1;
	}

	/// <summary>
	/// A null buffer with zero count selects mode 4, which the CRT defines as unbuffered; anything
	/// else selects mode 0, full buffering. On success the stream pointers are rebound to the
	/// file's new buffer.
	/// </summary>
	internal static unsafe std.StreamBuffer* FileBufferSetBuffer(std.FileBuffer* buffer, sbyte* data, long count)
	{
		_iobuf* file = *(_iobuf**)((byte*)buffer + 84);
		if (file != null)
		{
			int mode = data == null && count == 0L ? 4 : 0;
			if (setvbuf(file, data, mode, (uint)count) == 0)
			{
				FileBufferInit(buffer, *(_iobuf**)((byte*)buffer + 84), std.FileBuffer._Initfl._Openfl);
				return (std.StreamBuffer*)buffer;
			}
		}
		return null;
	}

	/// <summary>
	/// A codecvt that never converts leaves offset 68 null, which keeps the ungetc path in
	/// FileBufferPutBackFail open. Otherwise the converter is stored and the stream pointers are
	/// reset, so no bytes are read directly from the CRT buffer. FileBufferInitConversion does the
	/// same.
	/// </summary>
	internal static unsafe void FileBufferImbue(std.FileBuffer* buffer, std.locale* locale)
	{
		std.CharCodecvt* converter = UseCodecvt(locale);
		if (AlwaysNoConversion((std.codecvt_base*)converter))
		{
			*(void**)((byte*)buffer + 68) = null;
		}
		else
		{
			*(std.CharCodecvt**)((byte*)buffer + 68) = converter;
			StreamBufferInit((std.StreamBuffer*)buffer);
		}
	}

	internal static unsafe std.CharVector* ConstructCharVector(std.CharVector* vector)
	{
		*(sbyte**)vector = null;
		*(sbyte**)((byte*)vector + 4) = null;
		*(sbyte**)((byte*)vector + 8) = null;
		return vector;
	}

	/// <summary>
	/// Frees the storage only when the first pointer is set, after orphaning iterators, and then
	/// nulls all three pointers. DestroyCharVector is identical.
	/// </summary>
	internal static unsafe void TidyCharVector(std.CharVector* vector)
	{
		if (*(sbyte**)vector != null)
		{
			OrphanAll((std._Container_base0*)vector);
			delete((void*)*(sbyte**)vector);
		}
		*(sbyte**)vector = null;
		*(sbyte**)((byte*)vector + 4) = null;
		*(sbyte**)((byte*)vector + 8) = null;
	}

	internal static unsafe sbyte* StringIteratorPointer(std.StringIterator* iterator)
	{
		return *(sbyte**)iterator;
	}

	/// <summary>
	/// Returns null when there is no file, when ending the write fails, or when fclose fails. The
	/// end-write step runs first, while the file is still open. All fields are reset whatever the
	/// outcome.
	/// </summary>
	internal static unsafe std.FileBuffer* CloseFileBuffer(std.FileBuffer* buffer)
	{
		std.FileBuffer* result = buffer;
		if (*(_iobuf**)((byte*)buffer + 84) == null)
		{
			result = null;
		}
		else
		{
			if (!FileBufferEndWrite(buffer))
			{
				result = null;
			}
			if (fclose(*(_iobuf**)((byte*)buffer + 84)) != 0)
			{
				result = null;
			}
		}
		*((byte*)buffer + 80) = 0;
		*((byte*)buffer + 73) = 0;
		StreamBufferInit((std.StreamBuffer*)buffer);
		*(_iobuf**)((byte*)buffer + 84) = null;
		*(int*)((byte*)buffer + 76) = InitialState;
		*(void**)((byte*)buffer + 68) = null;
		return result;
	}

	/// <summary>
	/// Offset 80 is set only when the file was opened by this buffer (_Openfl). With a file, the
	/// get and put areas both point at the CRT file's own fields (base at 8, current at 0, count at
	/// 4), so the stream reads and writes straight through the CRT buffer.
	/// </summary>
	internal static unsafe void FileBufferInit(std.FileBuffer* buffer, _iobuf* file, std.FileBuffer._Initfl which)
	{
		*((byte*)buffer + 80) = (byte)(which == std.FileBuffer._Initfl._Openfl ? 1 : 0);
		*((byte*)buffer + 73) = 0;
		StreamBufferInit((std.StreamBuffer*)buffer);
		if (file != null)
		{
			sbyte** basePointer = (sbyte**)((byte*)file + 8);
			int* count = (int*)((byte*)file + 4);
			StreamBufferInit((std.StreamBuffer*)buffer, basePointer, (sbyte**)file, count, basePointer, (sbyte**)file, count);
		}
		*(_iobuf**)((byte*)buffer + 84) = file;
		*(int*)((byte*)buffer + 76) = InitialState;
		*(void**)((byte*)buffer + 68) = null;
	}

	internal static unsafe void FileBufferInitConversion(std.FileBuffer* buffer, std.CharCodecvt* converter)
	{
		if (AlwaysNoConversion((std.codecvt_base*)converter))
		{
			*(void**)((byte*)buffer + 68) = null;
		}
		else
		{
			*(std.CharCodecvt**)((byte*)buffer + 68) = converter;
			StreamBufferInit((std.StreamBuffer*)buffer);
		}
	}

	/// <summary>
	/// If reading is in the put-back slot, restores the get area saved by FileBufferSetBack. Next
	/// and end both become the saved end, so the following read refills from the file.
	/// </summary>
	internal static unsafe void FileBufferResetBack(std.FileBuffer* buffer)
	{
		if (StreamBufferGetBegin((std.StreamBuffer*)buffer) == (sbyte*)buffer + 72)
		{
			sbyte* savedEnd = *(sbyte**)((byte*)buffer + 64);
			StreamBufferSetGet((std.StreamBuffer*)buffer, *(sbyte**)((byte*)buffer + 60), savedEnd, savedEnd);
		}
	}

	/// <summary>
	/// The current get area is saved at offsets 60 and 64 only when it is not already the slot;
	/// otherwise a second put-back would save the slot in place of the real buffer. The new get
	/// area is the single byte from 72 to 73.
	/// </summary>
	internal static unsafe void FileBufferSetBack(std.FileBuffer* buffer)
	{
		sbyte* putBack = (sbyte*)buffer + 72;
		if (StreamBufferGetBegin((std.StreamBuffer*)buffer) != putBack)
		{
			*(sbyte**)((byte*)buffer + 60) = StreamBufferGetBegin((std.StreamBuffer*)buffer);
			*(sbyte**)((byte*)buffer + 64) = StreamBufferGetEnd((std.StreamBuffer*)buffer);
		}
		StreamBufferSetGet((std.StreamBuffer*)buffer, putBack, putBack, (sbyte*)buffer + 73);
	}

	internal static unsafe void DestroyCharVector(std.CharVector* vector)
	{
		if (*(sbyte**)vector != null)
		{
			OrphanAll((std._Container_base0*)vector);
			delete((void*)*(sbyte**)vector);
		}
		*(sbyte**)vector = null;
		*(sbyte**)((byte*)vector + 4) = null;
		*(sbyte**)((byte*)vector + 8) = null;
	}

	internal static unsafe std.CharVectorAllocBase* ConstructCharVectorAllocBase(std.CharVectorAllocBase* allocBase, std.CharAllocator* allocator)
	{
		*(sbyte**)allocBase = null;
		*(sbyte**)((byte*)allocBase + 4) = null;
		*(sbyte**)((byte*)allocBase + 8) = null;
		return allocBase;
	}

	internal static unsafe void DestroyCharVectorAllocBase(std.CharVectorAllocBase* allocBase)
	{
	}

	internal static unsafe sbyte* StringConstIteratorPointer(std.StringConstIterator* iterator)
	{
		return *(sbyte**)iterator;
	}

	internal static unsafe void DestroyCharVectorRange(std.CharVector* vector, sbyte* first, sbyte* last)
	{
	}

	internal static unsafe void DestroyRange(sbyte* first, sbyte* last, std.CharAllocator* allocator)
	{
	}

	internal static unsafe std._Scalar_ptr_iterator_tag PointerCategory(sbyte* first, sbyte* second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe void DestroyRange(sbyte* first, sbyte* last, std.CharAllocator* allocator, std._Scalar_ptr_iterator_tag category)
	{
	}

	internal static unsafe void DestroyFacet(std.locale.facet* facet)
	{
		DestroyFacetBase(facet);
	}

	/// <summary>
	/// Both locales then share one implementation, and its reference count is raised to account for
	/// the added holder.
	/// </summary>
	internal static unsafe std.locale* CopyLocale(std.locale* locale, std.locale* right)
	{
		std.locale._Locimp* implementation = *(std.locale._Locimp**)right;
		*(std.locale._Locimp**)locale = implementation;
		IncrementReference(implementation);
		return locale;
	}

	internal static unsafe std.StringConstIterator* ConstructStringConstIterator(std.StringConstIterator* iterator, sbyte* pointer, std._Container_base0* str)
	{
		*(sbyte**)iterator = pointer;
		return iterator;
	}

	internal static unsafe std.StringIterator* ConstructStringIterator(std.StringIterator* iterator, sbyte* pointer, std._Container_base0* str)
	{
		*(sbyte**)iterator = pointer;
		return iterator;
	}

	/// <summary>
	/// Narrow strings switch to the heap pointer at capacity 16 (inline capacity 15); the wide
	/// strings above switch at 8.
	/// </summary>
	internal static unsafe std.StringIterator* StringBegin(std.NarrowString* str, std.StringIterator* result)
	{
		sbyte* data;
		if (16u <= *(uint*)((byte*)str + 20))
		{
			data = *(sbyte**)str;
		}
		else
		{
			data = (sbyte*)str;
		}
		*(sbyte**)result = data;
		return result;
	}

	internal static unsafe std.NarrowString* ConstructString(std.NarrowString* str, uint count, sbyte ch)
	{
		*(uint*)((byte*)str + 20) = 15;
		*(uint*)((byte*)str + 16) = 0;
		*(sbyte*)str = 0;
		AssignString(str, count, ch);
		return str;
	}

	internal static int EndOfFile()
	{
		return -1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualIntType(int* left, int* right)
	{
		return *left == *right;
	}

	internal static unsafe void DestroyIosFailure(std.ios_base.failure* failure)
	{
		DestroyException((std.exception*)failure);
	}

	internal static unsafe void DestroySystemError(std.system_error* error)
	{
		DestroyException((std.exception*)error);
	}

	internal static unsafe void DestroyRuntimeError(std.runtime_error* error)
	{
		DestroyException((std.exception*)error);
	}

	internal static unsafe std.WideCharAllocator* ForwardWideAllocator(std.WideCharAllocator* allocator)
	{
		return allocator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideAllocatorsEqual(std.WideCharAllocator* left, std.WideCharAllocator* right)
	{
		// Returns true unconditionally, and the inequality returns false, so any two of these
		// allocators count as interchangeable.
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideAllocatorsNotEqual(std.WideCharAllocator* left, std.WideCharAllocator* right)
	{
		return false;
	}

	internal static unsafe std.WideCharAllocator* GetWideStringAllocator(std.WideString* str, std.WideCharAllocator* result)
	{
		return result;
	}

	internal static unsafe std.WideString* AssignWideString(std.WideString* target, std.WideString* right)
	{
		return AssignWideString(target, right, 0u, uint.MaxValue);
	}

	internal static unsafe std.WideString* WideStringCopyAssign(std.WideString* target, std.WideString* right)
	{
		return AssignWideString(target, right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Does nothing when both arguments are the same string. Otherwise the target's heap buffer is
	/// freed and the target reset before the copy.
	/// </summary>
	internal static unsafe std.WideString* WideStringMoveAssign(std.WideString* target, std.WideString* right)
	{
		if (target != right)
		{
			if (8u <= *(uint*)((byte*)target + 20))
			{
				delete(*(void**)target);
			}
			*(uint*)((byte*)target + 20) = 7;
			*(uint*)((byte*)target + 16) = 0;
			*(char*)target = '\0';
			// A short source is copied inline, size * 2 + 2 bytes so that the terminator comes too
			// (size 3 copies 8 bytes). A long source hands over its heap pointer, and its own
			// pointer is nulled.
			if (*(uint*)((byte*)right + 20) < 8u)
			{
				memmove((void*)target, (void*)right, *(uint*)((byte*)right + 16) * 2 + 2);
			}
			else
			{
				*(char**)target = *(char**)right;
				*(char**)right = null;
			}
			*(uint*)((byte*)target + 16) = *(uint*)((byte*)right + 16);
			*(uint*)((byte*)target + 20) = *(uint*)((byte*)right + 20);
			*(uint*)((byte*)right + 16) = 0;
			*(uint*)((byte*)right + 20) = 0;
		}
		return target;
	}

	internal static unsafe std.WideString* MoveWideString(std.WideString* str)
	{
		return str;
	}

	/// <summary>
	/// The target is made an empty inline string first so that the move-assign does not free
	/// uninitialized memory.
	/// </summary>
	internal static unsafe std.WideString* ConstructWideStringByMove(std.WideString* target, std.WideString* right)
	{
		*(uint*)((byte*)target + 20) = 7;
		*(uint*)((byte*)target + 16) = 0;
		*(char*)target = '\0';
		WideStringMoveAssign(target, right);
		return target;
	}

	internal static unsafe uint StringSize(std.NarrowString* str)
	{
		return *(uint*)((byte*)str + 16);
	}

	internal static unsafe uint CharAllocatorMaxSize(std.CharAllocator* allocator)
	{
		return uint.MaxValue;
	}

	internal static unsafe uint StringMaxSize(std.NarrowString* str)
	{
		// One less than CharAllocatorMaxSize (uint.MaxValue).
		return 4294967294u;
	}

	internal static unsafe sbyte* MoveChars(sbyte* destination, sbyte* source, uint count)
	{
		return (sbyte*)memmove((void*)destination, (void*)source, count);
	}

	internal static unsafe void TidyString(std.NarrowString* str)
	{
		if (16u <= *(uint*)((byte*)str + 20))
		{
			delete(*(void**)str);
		}
		*(uint*)((byte*)str + 20) = 15;
		*(uint*)((byte*)str + 16) = 0;
		*(sbyte*)str = 0;
	}

	internal static unsafe std.StringAllocBase* ConstructStringAllocBase(std.StringAllocBase* allocBase, std.CharAllocator* allocator)
	{
		return allocBase;
	}

	internal static unsafe std.CharAllocator* ConstructCharAllocator(std.CharAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe void DestroyStringAllocBase(std.StringAllocBase* allocBase)
	{
	}

	internal static unsafe void DeallocateChars(std.CharAllocator* allocator, sbyte* pointer, uint count)
	{
		delete((void*)pointer);
	}

	internal static unsafe void AssignChar(sbyte* left, sbyte* right)
	{
		*left = *right;
	}

	internal static unsafe std.NarrowString* ConstructString(std.NarrowString* str)
	{
		*(uint*)((byte*)str + 20) = 15;
		*(uint*)((byte*)str + 16) = 0;
		*(sbyte*)str = 0;
		return str;
	}

	internal static unsafe std.NarrowString* ConstructString(std.NarrowString* str, std.NarrowString* right)
	{
		*(uint*)((byte*)str + 20) = 15;
		*(uint*)((byte*)str + 16) = 0;
		*(sbyte*)str = 0;
		AssignString(str, right, 0u, uint.MaxValue);
		return str;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringInside(std.NarrowString* str, sbyte* pointer)
	{
		if (pointer != null)
		{
			uint capacity = *(uint*)((byte*)str + 20);
			sbyte* data = 16u <= capacity ? *(sbyte**)str : (sbyte*)str;
			if (pointer >= data && data + *(uint*)((byte*)str + 16) > pointer)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts bytes before the first zero, so an empty string gives 0 and the terminator is never
	/// counted.
	/// </summary>
	internal static unsafe uint StringLength(sbyte* first)
	{
		sbyte* current = first;
		while (*current != 0)
		{
			current++;
		}
		return (uint)(current - first);
	}

	internal static unsafe std.NarrowString* AssignString(std.NarrowString* str, sbyte* text)
	{
		return AssignString(str, text, StringLength(text));
	}

	internal static unsafe std.NarrowString* ConstructString(std.NarrowString* str, sbyte* text)
	{
		*(uint*)((byte*)str + 20) = 15;
		*(uint*)((byte*)str + 16) = 0;
		*(sbyte*)str = 0;
		AssignString(str, text, StringLength(text));
		return str;
	}

	/// <summary>
	/// The serializer starts as an empty byte vector with three null pointers, and SerializeByte
	/// appends to it as a std.ByteVector.
	/// </summary>
	internal static unsafe CStructureSerializer* ConstructSerializer(CStructureSerializer* serializer)
	{
		*(byte**)serializer = null;
		*(byte**)((byte*)serializer + 4) = null;
		*(byte**)((byte*)serializer + 8) = null;
		return serializer;
	}

	internal static unsafe void SerializeByte(CStructureSerializer* serializer, byte* value)
	{
		PushBackByte((std.ByteVector*)serializer, value);
	}

	/// <summary>
	/// Bytes are appended in memory order, so on a little-endian machine the word 0x1234 is written
	/// as 0x34 then 0x12. The dword and large-integer forms work the same way with 4 and 8 bytes.
	/// </summary>
	internal static unsafe void SerializeWord(CStructureSerializer* serializer, ushort* value)
	{
		SerializeBytes(serializer, 2u, (byte*)value);
	}

	internal static unsafe void SerializeDword(CStructureSerializer* serializer, uint* value)
	{
		SerializeBytes(serializer, 4u, (byte*)value);
	}

	internal static unsafe void SerializeLargeInteger(CStructureSerializer* serializer, _LARGE_INTEGER* value)
	{
		SerializeBytes(serializer, 8u, (byte*)value);
	}

	internal static unsafe void SerializeBytes(CStructureSerializer* serializer, uint count, byte* bytes)
	{
		for (uint index = 0u; index < count; index++)
		{
			SerializeByte(serializer, bytes + index);
		}
	}

	/// <summary>
	/// Writes exactly length bytes with no terminator, so the reader needs the length from
	/// elsewhere.
	/// </summary>
	internal static unsafe void SerializeString(CStructureSerializer* serializer, uint length, sbyte* text)
	{
		SerializeBytes(serializer, length, (byte*)text);
	}

	/// <summary>
	/// length counts characters, so 3 characters write 6 bytes.
	/// </summary>
	internal static unsafe void SerializeWideString(CStructureSerializer* serializer, uint length, char* text)
	{
		SerializeBytes(serializer, length * 2u, (byte*)text);
	}

	internal static unsafe void SerializeString(CStructureSerializer* serializer, sbyte* text)
	{
		SerializeString(serializer, StringLength(text), text);
	}

	/// <summary>
	/// Scans to the zero character and writes the characters before it; the terminator is not
	/// written.
	/// </summary>
	internal static unsafe void SerializeWideString(CStructureSerializer* serializer, char* text)
	{
		char* current = text;
		while (*current != '\0')
		{
			current++;
		}
		SerializeWideString(serializer, (uint)(current - text), text);
	}
}
