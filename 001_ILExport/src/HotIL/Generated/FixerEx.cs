/*
 * Turns typed calls into one reflective call through Fixer. Each extension method takes an object
 * array from Fixer.Get, sized by its argument count. It fills the array with its arguments in
 * parameter order, calls self.Method.Invoke with null as the first argument and that array as the
 * second, and then hands the array to Fixer.Put. Value-typed arguments are boxed into the slots
 * with their exact static type, while other arguments are already typed object. Methods with a
 * result cast the returned object to their declared type before Put. Ref and out parameters travel
 * in RefOutParam wrappers whose Value is copied back after the call and before Put.
 */
namespace HotIL.Generated
{
    /// <summary>
    /// Methods that differ only in return type cannot overload one another in C#, so each shape
    /// gets its own numbered name; for example 6, 12, 17 and 18 all take (object, object). Every
    /// method here holds its array only between Get and Put. An exception thrown by Invoke leaves
    /// the method before the Put call is reached.
    /// </summary>
    public static class FixerEx
    {
        /// <summary>
        /// The Get(0) and Put pair still runs with no arguments, and Invoke receives the array from
        /// Get(0). The cast to object changes nothing, so a null result reaches the caller as null.
        /// </summary>
        public static object __FixFunction_0__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to float, and unboxing needs the exact boxed type. A boxed double
        /// 1.5 or a boxed int 2 throws InvalidCastException, and a null result throws
        /// NullReferenceException.
        /// </summary>
        public static float __FixFunction_1__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// This is the zero-argument shape with an int result. A boxed long 5 does not become 5
        /// here; the unboxing throws instead.
        /// </summary>
        public static int __FixFunction_2__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The boxed result must be a ushort. A target that returns a boxed int 3 makes the
        /// unboxing throw rather than narrow the value to 3.
        /// </summary>
        public static ushort __FixFunction_3__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// One argument and no result. p0 fills slot 0 of a one-slot array, and whatever Invoke
        /// returns is dropped.
        /// </summary>
        public static void __FixFunction_4__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The smallest shape: no arguments and no result. Besides Invoke, the only work is the
        /// Get(0) and Put pair around it.
        /// </summary>
        public static void __FixFunction_5__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Both arguments are typed object, so nothing is boxed here; value types the caller passes
        /// were boxed at the call site. The result is discarded.
        /// </summary>
        public static void __FixFunction_6__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// One argument and an int result. A boxed 12 from the target comes back as 12.
        /// </summary>
        public static int __FixFunction_7__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// p1 is boxed as Int32 into slot 1. The slot order follows the parameter order: p0 in 0,
        /// p1 in 1.
        /// </summary>
        public static void __FixFunction_8__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The bool is boxed into slot 1, so slot 1 holds a Boolean and never an integer 0 or 1.
        /// </summary>
        public static void __FixFunction_9__(this Fixer self, object p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result must be a boxed Byte. A boxed int 200 throws even though 200 fits in a byte,
        /// because unboxing does not convert.
        /// </summary>
        public static byte __FixFunction_10__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            byte result = (byte)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// p1 goes into slot 1 as a boxed Byte. A caller's literal 7 converts to byte at the call
        /// site, before boxing.
        /// </summary>
        public static void __FixFunction_11__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two object arguments and a bool result. A null returned by the target throws
        /// NullReferenceException on the unboxing cast.
        /// </summary>
        public static bool __FixFunction_12__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Object in, object out, with no boxing or unboxing. This is the cheapest one-argument
        /// shape.
        /// </summary>
        public static object __FixFunction_13__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The returned object must be a boxed Boolean; true or false passes through unchanged.
        /// </summary>
        public static bool __FixFunction_14__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three slots: object, Int32, object. The int sits in the middle, so slot 1 is boxed while
        /// slots 0 and 2 are stored as given.
        /// </summary>
        public static void __FixFunction_15__(this Fixer self, object p0, int p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Returns the target's object unchanged. The int argument is boxed into slot 1; for
        /// example 3 becomes a boxed Int32 3.
        /// </summary>
        public static object __FixFunction_16__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Shares the (object, object) parameters of 6, 12 and 18 and differs only in the int
        /// result, which is why the name carries its own index.
        /// </summary>
        public static int __FixFunction_17__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The fourth (object, object) shape. No value is boxed in or unboxed out, so the returned
        /// object, null included, is handed back as is.
        /// </summary>
        public static object __FixFunction_18__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The int goes last, in slot 2, after the two object arguments.
        /// </summary>
        public static object __FixFunction_19__(this Fixer self, object p0, object p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three object slots, filled in order, and no result.
        /// </summary>
        public static void __FixFunction_20__(this Fixer self, object p0, object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The only argument is a byte, boxed into slot 0, and the result is unboxed to int.
        /// Passing 9 sends a boxed Byte 9, not an Int32.
        /// </summary>
        public static int __FixFunction_21__(this Fixer self, byte p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The PayGift.PayGiftType value sits between the object and the ushort, in slot 1. A
        /// result that is not a boxed int throws on the cast.
        /// </summary>
        public static int __FixFunction_22__(this Fixer self, object p0, PayGift.PayGiftType p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The same layout as 22 without the trailing ushort: two slots and an int result.
        /// </summary>
        public static int __FixFunction_23__(this Fixer self, object p0, PayGift.PayGiftType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to ushort. A boxed ushort 65535 comes back intact, and any other
        /// boxed type throws.
        /// </summary>
        public static ushort __FixFunction_24__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The target's result is cast to ChapterBattleData.OpenState. If the returned object is of
        /// another type, this cast throws before Put runs.
        /// </summary>
        public static ChapterBattleData.OpenState __FixFunction_25__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ChapterBattleData.OpenState result = (ChapterBattleData.OpenState)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The ChapterBattleData.OpenState value is stored in slot 1 in the position the target
        /// expects for it. No result is kept.
        /// </summary>
        public static void __FixFunction_26__(this Fixer self, object p0, ChapterBattleData.OpenState p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Byte in and byte out. The argument is boxed as Byte, and the result must also be a boxed
        /// Byte.
        /// </summary>
        public static byte __FixFunction_27__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            byte result = (byte)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three slots with mixed widths. The ushort goes into slot 1 and the int into slot 2, each
        /// boxed as its own type.
        /// </summary>
        public static object __FixFunction_28__(this Fixer self, object p0, ushort p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The ushort is boxed into slot 1, and the target's return value, if any, is dropped.
        /// </summary>
        public static void __FixFunction_29__(this Fixer self, object p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same arguments as 29, but the object result is returned. A null result stays null.
        /// </summary>
        public static object __FixFunction_30__(this Fixer self, object p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort argument and a bool result. Unboxing the result throws if the target returns
        /// anything but a Boolean.
        /// </summary>
        public static bool __FixFunction_31__(this Fixer self, object p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The bool trails two object arguments and lands in slot 2.
        /// </summary>
        public static void __FixFunction_32__(this Fixer self, object p0, object p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints fill slots 1 and 2 in order. Swapping them at a call site would swap them at
        /// the target, with no check in between.
        /// </summary>
        public static void __FixFunction_33__(this Fixer self, object p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A four-slot array: object, object, boxed UInt16 and boxed Int32.
        /// </summary>
        public static void __FixFunction_34__(this Fixer self, object p0, object p1, ushort p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three slots ending in a boxed ushort. Whatever Invoke returns is not used.
        /// </summary>
        public static void __FixFunction_35__(this Fixer self, object p0, object p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three object arguments and a bool result, unboxed after the call and before Put.
        /// </summary>
        public static bool __FixFunction_36__(this Fixer self, object p0, object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Ints alternate with objects. Slots 1 and 3 hold boxed Int32 values, while slots 0 and 2
        /// keep their references.
        /// </summary>
        public static void __FixFunction_37__(this Fixer self, object p0, int p1, object p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// UnityEngine.Vector2 is a struct, so the returned object is unboxed into a copy. A null
        /// result throws NullReferenceException.
        /// </summary>
        public static UnityEngine.Vector2 __FixFunction_38__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Vector2 result = (UnityEngine.Vector2)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int argument in slot 1 and a bool result.
        /// </summary>
        public static bool __FixFunction_39__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The ushort argument is boxed as UInt16, and the result must be a boxed Int32.
        /// </summary>
        public static int __FixFunction_40__(this Fixer self, object p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and then a byte, each boxed as its own type into slots 1 and 2.
        /// </summary>
        public static void __FixFunction_41__(this Fixer self, object p0, int p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MapRouteTransportData.TransTypeEnum. If the returned object is not
        /// of that type, the cast throws.
        /// </summary>
        public static MapRouteTransportData.TransTypeEnum __FixFunction_42__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapRouteTransportData.TransTypeEnum result = (MapRouteTransportData.TransTypeEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Five slots. The RouteDataBase.StatusEnum value goes last, in slot 4; int, ushort and int
        /// fill slots 1 to 3 in that order.
        /// </summary>
        public static void __FixFunction_43__(this Fixer self, object p0, int p1, ushort p2, int p3, RouteDataBase.StatusEnum p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is unboxed to long. A boxed int 10 throws here, because widening does not
        /// happen during unboxing.
        /// </summary>
        public static long __FixFunction_44__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            long result = (long)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// RouteDataBase.RouteTypeEnum fills slot 2 after two object arguments.
        /// </summary>
        public static void __FixFunction_45__(this Fixer self, object p0, object p1, RouteDataBase.RouteTypeEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same RouteDataBase.RouteTypeEnum argument as 45 but in slot 1, and the object result
        /// is passed back.
        /// </summary>
        public static object __FixFunction_46__(this Fixer self, object p0, RouteDataBase.RouteTypeEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two boxed ints in slots 1 and 2 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_47__(this Fixer self, object p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The same arguments as 47, returning the target's object instead of a bool.
        /// </summary>
        public static object __FixFunction_48__(this Fixer self, object p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and a RouteDataBase.RouteTypeEnum follow the object, and the result is returned
        /// as object.
        /// </summary>
        public static object __FixFunction_49__(this Fixer self, object p0, int p1, RouteDataBase.RouteTypeEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Four slots: object, Int32, UInt16, Int32. The ushort separates two ints that would
        /// otherwise be easy to transpose.
        /// </summary>
        public static void __FixFunction_50__(this Fixer self, object p0, int p1, ushort p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single object argument with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_51__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort then an int, the reverse order of shapes such as 41 that start with an int.
        /// </summary>
        public static void __FixFunction_52__(this Fixer self, object p0, ushort p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte sits between two objects in slot 1.
        /// </summary>
        public static void __FixFunction_53__(this Fixer self, object p0, byte p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Shares (object, int) with 8, 16 and 39 and differs in the int result.
        /// </summary>
        public static int __FixFunction_54__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ref object parameter cannot be stored in the array directly, so its value travels in a
        /// RefOutParam&lt;object&gt; wrapper in slot 1.
        /// </summary>
        public static void __FixFunction_55__(this Fixer self, object p0, ref object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            // The wrapper is built from the caller's current p1, so the target can read the
            // incoming value through it.
            _p_[1] = new RefOutParam<object>(p1);
            self.Method.Invoke(null, _p_);
            // This copy-back runs after Invoke and before Put, while _p_ is still held. If slot 1
            // no longer holds a RefOutParam<object>, this cast throws.
            p1 = ((RefOutParam<object>)_p_[1]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, then a byte boxed in slot 2.
        /// </summary>
        public static void __FixFunction_56__(this Fixer self, object p0, object p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A UInt16 and a Byte fill slots 1 and 2. The caller's ushort 300 stays 300 because it
        /// keeps its own type.
        /// </summary>
        public static void __FixFunction_57__(this Fixer self, object p0, ushort p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three object arguments with the object result returned unchanged.
        /// </summary>
        public static object __FixFunction_58__(this Fixer self, object p0, object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Four object arguments. The array from Get(4) is filled at indices 0 to 3 before Invoke.
        /// </summary>
        public static object __FixFunction_59__(this Fixer self, object p0, object p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Five slots with two UnityEngine.SystemLanguage values in slots 2 and 4, separated by an
        /// object in slot 3. Both are boxed as the enum type.
        /// </summary>
        public static void __FixFunction_60__(this Fixer self, object p0, object p1, UnityEngine.SystemLanguage p2, object p3, UnityEngine.SystemLanguage p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same as 60 without the trailing language value, so the array has four slots.
        /// </summary>
        public static void __FixFunction_61__(this Fixer self, object p0, object p1, UnityEngine.SystemLanguage p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five object arguments. Each one is stored as given, and nothing is returned.
        /// </summary>
        public static void __FixFunction_62__(this Fixer self, object p0, object p1, object p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Six object arguments, the widest all-object shape here, filling slots 0 to 5.
        /// </summary>
        public static void __FixFunction_63__(this Fixer self, object p0, object p1, object p2, object p3, object p4, object p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// No object argument at all: an int and two bools are boxed into slots 0 to 2, and the
        /// result comes back as object.
        /// </summary>
        public static object __FixFunction_64__(this Fixer self, int p0, bool p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float is boxed into slot 1; for example 0.5f is stored as a boxed Single.
        /// </summary>
        public static void __FixFunction_65__(this Fixer self, object p0, float p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Both UnityEngine.Vector3 values are boxed, which copies them. A change the target makes
        /// to a boxed copy does not reach the caller's vectors.
        /// </summary>
        public static void __FixFunction_66__(this Fixer self, object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same inputs as 66, but the target's object result is returned.
        /// </summary>
        public static object __FixFunction_67__(this Fixer self, object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A lone int argument and an object result.
        /// </summary>
        public static object __FixFunction_68__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// One ushort followed by two ints, in slots 1, 2 and 3.
        /// </summary>
        public static void __FixFunction_69__(this Fixer self, object p0, ushort p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte argument in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_70__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three object arguments and an int result unboxed from the target's return value.
        /// </summary>
        public static int __FixFunction_71__(this Fixer self, object p0, object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A byte in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_72__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The returned object is cast to ActivityItemState. A value of another type throws before
        /// the array reaches Put.
        /// </summary>
        public static ActivityItemState __FixFunction_73__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ActivityItemState result = (ActivityItemState)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The ActivityItemState argument is stored in slot 1, and nothing is returned.
        /// </summary>
        public static void __FixFunction_74__(this Fixer self, object p0, ActivityItemState p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// ActivityItemState in slot 1 and a bool result, which must be a boxed Boolean.
        /// </summary>
        public static bool __FixFunction_75__(this Fixer self, object p0, ActivityItemState p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and a bool in slots 1 and 2, returning bool.
        /// </summary>
        public static bool __FixFunction_76__(this Fixer self, object p0, int p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Like 76 with a second bool in slot 3. The two flags are told apart only by position.
        /// </summary>
        public static bool __FixFunction_77__(this Fixer self, object p0, int p1, bool p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Both arguments are ints and there is no object argument. For inputs 2 and 3, slots 0 and
        /// 1 hold boxed 2 and 3.
        /// </summary>
        public static int __FixFunction_78__(this Fixer self, int p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort between two objects.
        /// </summary>
        public static void __FixFunction_79__(this Fixer self, object p0, ushort p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Six slots mixing ints and an object: object, int, int, object, int, int.
        /// </summary>
        public static void __FixFunction_80__(this Fixer self, object p0, int p1, int p2, object p3, int p4, int p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// KeyValuePair&lt;ushort, object&gt; is a struct, so it is boxed as a copy. The pair's key
        /// and value reference are fixed at the moment of boxing.
        /// </summary>
        public static bool __FixFunction_81__(this Fixer self, object p0, System.Collections.Generic.KeyValuePair<ushort, object> p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_82__(this Fixer self, object p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort and a bool, in that order, after the object.
        /// </summary>
        public static void __FixFunction_83__(this Fixer self, object p0, ushort p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same inputs as 85, returning the target's object.
        /// </summary>
        public static object __FixFunction_84__(this Fixer self, object p0, int p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and a bool after the object, with no result.
        /// </summary>
        public static void __FixFunction_85__(this Fixer self, object p0, int p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort, an int and then an object in slot 3.
        /// </summary>
        public static void __FixFunction_86__(this Fixer self, object p0, ushort p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to TimeLimitData.LimitState, and the cast happens before Put.
        /// </summary>
        public static TimeLimitData.LimitState __FixFunction_87__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            TimeLimitData.LimitState result = (TimeLimitData.LimitState)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The only input is a byte boxed into slot 0, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_88__(this Fixer self, byte p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The returned object is cast to PayGift.PayGiftType, the same type that 22 and 23 pass
        /// in.
        /// </summary>
        public static PayGift.PayGiftType __FixFunction_89__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            PayGift.PayGiftType result = (PayGift.PayGiftType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to ChargeGoldModel.PayLimit. A null result throws if that type is a
        /// value type.
        /// </summary>
        public static ChargeGoldModel.PayLimit __FixFunction_90__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ChargeGoldModel.PayLimit result = (ChargeGoldModel.PayLimit)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort is the only argument, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_91__(this Fixer self, ushort p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result must be a boxed Int16. A boxed int holding 1 does not unbox to short.
        /// </summary>
        public static short __FixFunction_92__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            short result = (short)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to GamblingType.
        /// </summary>
        public static GamblingType __FixFunction_93__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GamblingType result = (GamblingType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GamblingType argument stored in slot 1.
        /// </summary>
        public static void __FixFunction_94__(this Fixer self, object p0, GamblingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Four object arguments and no result.
        /// </summary>
        public static void __FixFunction_95__(this Fixer self, object p0, object p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A GamblingPrizeType argument in slot 1.
        /// </summary>
        public static void __FixFunction_96__(this Fixer self, object p0, GamblingPrizeType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The returned object is cast to GamblingPrizeType.
        /// </summary>
        public static GamblingPrizeType __FixFunction_97__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GamblingPrizeType result = (GamblingPrizeType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A short is boxed into slot 1 as Int16. A caller's value of -1 stays -1.
        /// </summary>
        public static void __FixFunction_98__(this Fixer self, object p0, short p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Byte, ushort and int fill slots 1 to 3 in rising width, each boxed as its own type.
        /// </summary>
        public static object __FixFunction_99__(this Fixer self, object p0, byte p1, ushort p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, then an int in slot 2.
        /// </summary>
        public static void __FixFunction_100__(this Fixer self, object p0, object p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five slots. An int is followed by three bytes in slots 2, 3 and 4, which differ only by
        /// position.
        /// </summary>
        public static void __FixFunction_101__(this Fixer self, object p0, int p1, byte p2, byte p3, byte p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single int argument and a UnityEngine.Color32 result, which is unboxed into a struct
        /// copy.
        /// </summary>
        public static UnityEngine.Color32 __FixFunction_102__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Color32 result = (UnityEngine.Color32)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, then two ints in slots 2 and 3.
        /// </summary>
        public static void __FixFunction_103__(this Fixer self, object p0, object p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two bools in slots 1 and 2, with no result.
        /// </summary>
        public static void __FixFunction_104__(this Fixer self, object p0, bool p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Byte, object and bool follow p0, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_105__(this Fixer self, object p0, byte p1, object p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Byte, bool and ushort in slots 1 to 3, with no result.
        /// </summary>
        public static void __FixFunction_106__(this Fixer self, object p0, byte p1, bool p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A UnityEngine.Vector2 is boxed into slot 1 as a copy.
        /// </summary>
        public static void __FixFunction_107__(this Fixer self, object p0, UnityEngine.Vector2 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MapEnumManager.MapCellStateEnum.
        /// </summary>
        public static MapEnumManager.MapCellStateEnum __FixFunction_108__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapEnumManager.MapCellStateEnum result = (MapEnumManager.MapCellStateEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to UnityEngine.Rect, a struct, so a null result throws.
        /// </summary>
        public static UnityEngine.Rect __FixFunction_109__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Rect result = (UnityEngine.Rect)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A UnityEngine.Rect is boxed into slot 1. The caller's Rect is not changed by the call.
        /// </summary>
        public static void __FixFunction_110__(this Fixer self, object p0, UnityEngine.Rect p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Rect in and Rect out. The input is a boxed copy, and the output is a fresh unboxed copy.
        /// </summary>
        public static UnityEngine.Rect __FixFunction_111__(this Fixer self, object p0, UnityEngine.Rect p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Rect result = (UnityEngine.Rect)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A BuildingType argument in slot 1.
        /// </summary>
        public static void __FixFunction_112__(this Fixer self, object p0, BuildingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The returned object is cast to BuildingType.
        /// </summary>
        public static BuildingType __FixFunction_113__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BuildingType result = (BuildingType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two Vector2 inputs and two out results, a Vector2 and a float, which travel in
        /// RefOutParam wrappers in slots 3 and 4.
        /// </summary>
        public static void __FixFunction_114__(this Fixer self, object p0, UnityEngine.Vector2 p1, UnityEngine.Vector2 p2, out UnityEngine.Vector2 p3, out float p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            // An out parameter must be assigned before it is read, and the next line reads p3 to
            // build its wrapper, so it starts at default(Vector2).
            p3 = default(UnityEngine.Vector2);
            _p_[3] = new RefOutParam<UnityEngine.Vector2>(p3);
            // p4 starts at 0f for the same reason, before its wrapper goes into slot 4.
            p4 = 0f;
            _p_[4] = new RefOutParam<float>(p4);
            self.Method.Invoke(null, _p_);
            // Both out values are taken from the wrappers after Invoke and before Put, slot 3
            // first and then slot 4. A slot no longer holding the matching wrapper type makes its
            // cast throw.
            p3 = ((RefOutParam<UnityEngine.Vector2>)_p_[3]).Value;
            p4 = ((RefOutParam<float>)_p_[4]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is unboxed to UnityEngine.Vector3, a struct copy; a null result throws.
        /// </summary>
        public static UnityEngine.Vector3 __FixFunction_115__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Vector3 result = (UnityEngine.Vector3)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector3 is boxed into slot 1, with no result.
        /// </summary>
        public static void __FixFunction_116__(this Fixer self, object p0, UnityEngine.Vector3 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The widest mixed shape: eight slots holding object, BuildingType, byte, Vector3, two
        /// Vector2 values and two floats. The two Vector2 and two float pairs are told apart only
        /// by position.
        /// </summary>
        public static void __FixFunction_117__(this Fixer self, object p0, BuildingType p1, byte p2, UnityEngine.Vector3 p3, UnityEngine.Vector2 p4, UnityEngine.Vector2 p5, float p6, float p7)
        {
            object[] _p_ = Fixer.Get(8);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            _p_[7] = p7;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five slots: object, int, Vector3 and two Vector2 values. It has the layout of 119
        /// without the trailing floats.
        /// </summary>
        public static void __FixFunction_118__(this Fixer self, object p0, int p1, UnityEngine.Vector3 p2, UnityEngine.Vector2 p3, UnityEngine.Vector2 p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Seven slots. This is 118 plus two floats in slots 5 and 6.
        /// </summary>
        public static void __FixFunction_119__(this Fixer self, object p0, int p1, UnityEngine.Vector3 p2, UnityEngine.Vector2 p3, UnityEngine.Vector2 p4, float p5, float p6)
        {
            object[] _p_ = Fixer.Get(7);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to SourceBuildingType.
        /// </summary>
        public static SourceBuildingType __FixFunction_120__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            SourceBuildingType result = (SourceBuildingType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A SourceBuildingType argument stored in slot 1.
        /// </summary>
        public static void __FixFunction_121__(this Fixer self, object p0, SourceBuildingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int in slot 2, between object arguments, with an object result.
        /// </summary>
        public static object __FixFunction_122__(this Fixer self, object p0, object p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2 is boxed into slot 1 between two objects, and the result is returned as
        /// object.
        /// </summary>
        public static object __FixFunction_123__(this Fixer self, object p0, UnityEngine.Vector2 p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three objects, then a float in slot 3.
        /// </summary>
        public static void __FixFunction_124__(this Fixer self, object p0, object p1, object p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single ushort argument and no result.
        /// </summary>
        public static void __FixFunction_125__(this Fixer self, ushort p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to DialogueUI.ShowType.
        /// </summary>
        public static DialogueUI.ShowType __FixFunction_126__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            DialogueUI.ShowType result = (DialogueUI.ShowType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A DialogueUI.ShowType argument in slot 1.
        /// </summary>
        public static void __FixFunction_127__(this Fixer self, object p0, DialogueUI.ShowType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Six slots. A DialogueUI.ShowType, a float and two chars follow two objects. The chars
        /// are boxed as Char, and the two are told apart only by slot order.
        /// </summary>
        public static int __FixFunction_128__(this Fixer self, object p0, object p1, DialogueUI.ShowType p2, float p3, char p4, char p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three bytes in slots 1 to 3, then a ushort and an object. The result is returned as
        /// object.
        /// </summary>
        public static object __FixFunction_129__(this Fixer self, object p0, byte p1, byte p2, byte p3, ushort p4, object p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A PromptResult argument stored in slot 1.
        /// </summary>
        public static void __FixFunction_130__(this Fixer self, object p0, PromptResult p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A bool between two objects.
        /// </summary>
        public static void __FixFunction_131__(this Fixer self, object p0, bool p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects, then an int in slot 3.
        /// </summary>
        public static void __FixFunction_132__(this Fixer self, object p0, object p1, object p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects and a bool, returning object.
        /// </summary>
        public static object __FixFunction_133__(this Fixer self, object p0, object p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A UnityEngine.Vector2Int is boxed into slot 1.
        /// </summary>
        public static void __FixFunction_134__(this Fixer self, object p0, UnityEngine.Vector2Int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints, then an object in slot 3.
        /// </summary>
        public static void __FixFunction_135__(this Fixer self, object p0, int p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapCellManager.MapCellType argument in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_136__(this Fixer self, object p0, MapCellManager.MapCellType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to MapCellManager.MapCellType.
        /// </summary>
        public static MapCellManager.MapCellType __FixFunction_137__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapCellManager.MapCellType result = (MapCellManager.MapCellType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int argument in slot 1, with the result unboxed to ushort.
        /// </summary>
        public static ushort __FixFunction_138__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool result and one out object. The out value travels in a RefOutParam&lt;object&gt;
        /// in slot 1.
        /// </summary>
        public static bool __FixFunction_139__(this Fixer self, object p0, out object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            // The out parameter must be assigned before the wrapper construction reads it, so it
            // starts as null.
            p1 = null;
            _p_[1] = new RefOutParam<object>(p1);
            bool result = (bool)self.Method.Invoke(null, _p_);
            // The out value is read from the wrapper after Invoke, before Put and before result is
            // returned.
            p1 = ((RefOutParam<object>)_p_[1]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool, a ushort and an object fill slots 1 to 3, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_140__(this Fixer self, object p0, bool p1, ushort p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float in slot 2, between objects.
        /// </summary>
        public static void __FixFunction_141__(this Fixer self, object p0, object p1, float p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to PayModel.PayType.
        /// </summary>
        public static PayModel.PayType __FixFunction_142__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            PayModel.PayType result = (PayModel.PayType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to decimal. A boxed double 1.5 throws instead of converting.
        /// </summary>
        public static decimal __FixFunction_143__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            decimal result = (decimal)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A PayModel.PayType argument in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_144__(this Fixer self, object p0, PayModel.PayType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort, then two objects.
        /// </summary>
        public static void __FixFunction_145__(this Fixer self, object p0, ushort p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects, then a ushort in slot 3.
        /// </summary>
        public static void __FixFunction_146__(this Fixer self, object p0, object p1, object p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five slots: two objects, then a byte, a ushort and an int in slots 2 to 4.
        /// </summary>
        public static void __FixFunction_147__(this Fixer self, object p0, object p1, byte p2, ushort p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three ushorts in slots 1 to 3, told apart only by position.
        /// </summary>
        public static void __FixFunction_148__(this Fixer self, object p0, ushort p1, ushort p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte then a ushort, with no result.
        /// </summary>
        public static void __FixFunction_149__(this Fixer self, object p0, byte p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte in slot 1 and an int result.
        /// </summary>
        public static int __FixFunction_150__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Decimal in and decimal out. Both directions box and unbox the 16-byte value, so a
        /// returned boxed double throws.
        /// </summary>
        public static decimal __FixFunction_151__(this Fixer self, object p0, decimal p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            decimal result = (decimal)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool argument and an int result.
        /// </summary>
        public static int __FixFunction_152__(this Fixer self, object p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two object arguments, with the result unboxed to UnityEngine.Vector2Int.
        /// </summary>
        public static UnityEngine.Vector2Int __FixFunction_153__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Vector2Int result = (UnityEngine.Vector2Int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int, then a Vector2Int boxed in slot 2.
        /// </summary>
        public static void __FixFunction_154__(this Fixer self, object p0, int p1, UnityEngine.Vector2Int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two bools after two objects, in slots 2 and 3.
        /// </summary>
        public static void __FixFunction_155__(this Fixer self, object p0, object p1, bool p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MailType and then an int, in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_156__(this Fixer self, object p0, MailType p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MailType argument in slot 1.
        /// </summary>
        public static void __FixFunction_157__(this Fixer self, object p0, MailType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MailType.
        /// </summary>
        public static MailType __FixFunction_158__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MailType result = (MailType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to Vector2Int; a null result throws.
        /// </summary>
        public static UnityEngine.Vector2Int __FixFunction_159__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Vector2Int result = (UnityEngine.Vector2Int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and then two objects.
        /// </summary>
        public static void __FixFunction_160__(this Fixer self, object p0, int p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int and then three objects, five slots in all.
        /// </summary>
        public static void __FixFunction_161__(this Fixer self, object p0, int p1, object p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same inputs as 160, but the target's object result is returned.
        /// </summary>
        public static object __FixFunction_162__(this Fixer self, object p0, int p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MailType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_163__(this Fixer self, object p0, MailType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MailType between two objects.
        /// </summary>
        public static void __FixFunction_164__(this Fixer self, object p0, MailType p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte, an object and a ushort follow p0. The result is returned as object.
        /// </summary>
        public static object __FixFunction_165__(this Fixer self, object p0, byte p1, object p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort between two objects, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_166__(this Fixer self, object p0, ushort p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Eight slots: five ints in slots 1 to 5 and two ushorts in slots 6 and 7. A misplaced
        /// argument is not caught here.
        /// </summary>
        public static void __FixFunction_167__(this Fixer self, object p0, int p1, int p2, int p3, int p4, int p5, ushort p6, ushort p7)
        {
            object[] _p_ = Fixer.Get(8);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            _p_[7] = p7;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Int, int, object, object, int after p0: six slots.
        /// </summary>
        public static void __FixFunction_168__(this Fixer self, object p0, int p1, int p2, object p3, object p4, int p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleManager.BattleType in slot 2 after two objects.
        /// </summary>
        public static void __FixFunction_169__(this Fixer self, object p0, object p1, BattleManager.BattleType p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// BattleEnumManager.CampEnum and TroopEnum in slots 1 and 2, with an object result.
        /// </summary>
        public static object __FixFunction_170__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, BattleEnumManager.TroopEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CampEnum in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_171__(this Fixer self, object p0, BattleEnumManager.CampEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleManager.BattleType.
        /// </summary>
        public static BattleManager.BattleType __FixFunction_172__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleManager.BattleType result = (BattleManager.BattleType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int in slot 1, with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_173__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleEnumManager.TroopEnum.
        /// </summary>
        public static BattleEnumManager.TroopEnum __FixFunction_174__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.TroopEnum result = (BattleEnumManager.TroopEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleEnumManager.RangeEnum.
        /// </summary>
        public static BattleEnumManager.RangeEnum __FixFunction_175__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.RangeEnum result = (BattleEnumManager.RangeEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleEnumManager.MoraleEnum.
        /// </summary>
        public static BattleEnumManager.MoraleEnum __FixFunction_176__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.MoraleEnum result = (BattleEnumManager.MoraleEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MoraleEnum argument in slot 1.
        /// </summary>
        public static void __FixFunction_177__(this Fixer self, object p0, BattleEnumManager.MoraleEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum in slot 2, between object arguments.
        /// </summary>
        public static void __FixFunction_178__(this Fixer self, object p0, object p1, BattleEnumManager.TroopEnum p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_179__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A RangeEnum in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_180__(this Fixer self, object p0, BattleEnumManager.RangeEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleEnumManager.CampEnum.
        /// </summary>
        public static BattleEnumManager.CampEnum __FixFunction_181__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.CampEnum result = (BattleEnumManager.CampEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CampEnum, then an object.
        /// </summary>
        public static void __FixFunction_182__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Four objects, then two ints in slots 4 and 5.
        /// </summary>
        public static void __FixFunction_183__(this Fixer self, object p0, object p1, object p2, object p3, int p4, int p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// CampEnum in and CampEnum out, with no object argument. The single slot holds the
        /// caller's value.
        /// </summary>
        public static BattleEnumManager.CampEnum __FixFunction_184__(this Fixer self, BattleEnumManager.CampEnum p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.CampEnum result = (BattleEnumManager.CampEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A TroopEnum and then an int.
        /// </summary>
        public static void __FixFunction_185__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum in slot 1 and an int result.
        /// </summary>
        public static int __FixFunction_186__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two TroopEnum values in slots 1 and 2, told apart only by position, then a float in slot
        /// 3.
        /// </summary>
        public static void __FixFunction_187__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1, BattleEnumManager.TroopEnum p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum and a float, in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_188__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum and a MoraleEnum, in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_189__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1, BattleEnumManager.MoraleEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CampEnum between two objects, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_190__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three objects and an int, with an int result.
        /// </summary>
        public static int __FixFunction_191__(this Fixer self, object p0, object p1, object p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int in slot 1, with the result cast to MoraleEnum.
        /// </summary>
        public static BattleEnumManager.MoraleEnum __FixFunction_192__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            BattleEnumManager.MoraleEnum result = (BattleEnumManager.MoraleEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// CampEnum and TroopEnum, with an int result.
        /// </summary>
        public static int __FixFunction_193__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, BattleEnumManager.TroopEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CampEnum argument in slot 1, with no result.
        /// </summary>
        public static void __FixFunction_194__(this Fixer self, object p0, BattleEnumManager.CampEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum argument in slot 1, with no result.
        /// </summary>
        public static void __FixFunction_195__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// CampEnum, TroopEnum and MoraleEnum fill slots 1 to 3.
        /// </summary>
        public static void __FixFunction_196__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, BattleEnumManager.TroopEnum p2, BattleEnumManager.MoraleEnum p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A Vector2Int is the only input, boxed into slot 0, and the result is unboxed to Vector2.
        /// </summary>
        public static UnityEngine.Vector2 __FixFunction_197__(this Fixer self, UnityEngine.Vector2Int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Vector2 result = (UnityEngine.Vector2)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The reverse of 197 in types: a Vector2 in slot 0 and a Vector2Int result.
        /// </summary>
        public static UnityEngine.Vector2Int __FixFunction_198__(this Fixer self, UnityEngine.Vector2 p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.Vector2Int result = (UnityEngine.Vector2Int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints and no object argument, with the result returned as object.
        /// </summary>
        public static object __FixFunction_199__(this Fixer self, int p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int in slot 1, with the result unboxed to Vector2Int.
        /// </summary>
        public static UnityEngine.Vector2Int __FixFunction_200__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Vector2Int result = (UnityEngine.Vector2Int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2Int in slot 1 and an int result.
        /// </summary>
        public static int __FixFunction_201__(this Fixer self, object p0, UnityEngine.Vector2Int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two Vector2Int values in slots 1 and 2, told apart only by position, with an object
        /// result.
        /// </summary>
        public static object __FixFunction_202__(this Fixer self, object p0, UnityEngine.Vector2Int p1, UnityEngine.Vector2Int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three objects, with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_203__(this Fixer self, object p0, object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2Int between two objects, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_204__(this Fixer self, object p0, UnityEngine.Vector2Int p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2Int in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_205__(this Fixer self, object p0, UnityEngine.Vector2Int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2Int between two objects, with no result.
        /// </summary>
        public static void __FixFunction_206__(this Fixer self, object p0, UnityEngine.Vector2Int p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CommonCfgType is the only input, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_207__(this Fixer self, CommonCfgType p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to LegionPost.Value.
        /// </summary>
        public static LegionPost.Value __FixFunction_208__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionPost.Value result = (LegionPost.Value)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A LegionPost.Value in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_209__(this Fixer self, object p0, LegionPost.Value p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int result and two out ints, each carried in its own RefOutParam&lt;int&gt; in slots
        /// 1 and 2.
        /// </summary>
        public static int __FixFunction_210__(this Fixer self, object p0, out int p1, out int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            // Both out ints start at 0 because each is read to build its wrapper before Invoke.
            p1 = 0;
            _p_[1] = new RefOutParam<int>(p1);
            p2 = 0;
            _p_[2] = new RefOutParam<int>(p2);
            int result = (int)self.Method.Invoke(null, _p_);
            // The two outs are copied back after Invoke and before Put, while the array is still
            // held.
            p1 = ((RefOutParam<int>)_p_[1]).Value;
            p2 = ((RefOutParam<int>)_p_[2]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to LegionJurisdiction.Value.
        /// </summary>
        public static LegionJurisdiction.Value __FixFunction_211__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionJurisdiction.Value result = (LegionJurisdiction.Value)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to LegionFlag.ElementType.
        /// </summary>
        public static LegionFlag.ElementType __FixFunction_212__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionFlag.ElementType result = (LegionFlag.ElementType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A LegionMessage.MessageType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_213__(this Fixer self, object p0, LegionMessage.MessageType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A LegionRankType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_214__(this Fixer self, object p0, LegionRankType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to LegionMessage.MessageType.
        /// </summary>
        public static LegionMessage.MessageType __FixFunction_215__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionMessage.MessageType result = (LegionMessage.MessageType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, a MessageType and an int, with an object result.
        /// </summary>
        public static object __FixFunction_216__(this Fixer self, object p0, object p1, LegionMessage.MessageType p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to TimeHelpInfo.TimeHelpType.
        /// </summary>
        public static TimeHelpInfo.TimeHelpType __FixFunction_217__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            TimeHelpInfo.TimeHelpType result = (TimeHelpInfo.TimeHelpType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints, then a bool in slot 3.
        /// </summary>
        public static void __FixFunction_218__(this Fixer self, object p0, int p1, int p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A Vector2 and then a bool.
        /// </summary>
        public static void __FixFunction_219__(this Fixer self, object p0, UnityEngine.Vector2 p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The only parameter is a ref Vector2Int, so slot 0 holds a wrapper rather than the vector
        /// itself.
        /// </summary>
        public static void __FixFunction_220__(this Fixer self, ref UnityEngine.Vector2Int p0)
        {
            object[] _p_ = Fixer.Get(1);
            // The wrapper is built from the caller's current vector, so the target sees the
            // incoming value through it.
            _p_[0] = new RefOutParam<UnityEngine.Vector2Int>(p0);
            self.Method.Invoke(null, _p_);
            // The caller's vector is overwritten with the wrapper's Value after the call and
            // before Put.
            p0 = ((RefOutParam<UnityEngine.Vector2Int>)_p_[0]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A short, then two ints, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_221__(this Fixer self, object p0, short p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MapDataSpecial.MapSpecialType.
        /// </summary>
        public static MapDataSpecial.MapSpecialType __FixFunction_222__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapDataSpecial.MapSpecialType result = (MapDataSpecial.MapSpecialType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints, a MapDataSpecial.MapSpecialType and a ushort, in slots 1 to 4.
        /// </summary>
        public static void __FixFunction_223__(this Fixer self, object p0, int p1, int p2, MapDataSpecial.MapSpecialType p3, ushort p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, with the result cast to MapEnumManager.MapCellStateEnum.
        /// </summary>
        public static MapEnumManager.MapCellStateEnum __FixFunction_224__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            MapEnumManager.MapCellStateEnum result = (MapEnumManager.MapCellStateEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to MapEnumManager.MapFunctionEnum.
        /// </summary>
        public static MapEnumManager.MapFunctionEnum __FixFunction_225__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapEnumManager.MapFunctionEnum result = (MapEnumManager.MapFunctionEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Four objects, then a byte in slot 4.
        /// </summary>
        public static void __FixFunction_226__(this Fixer self, object p0, object p1, object p2, object p3, byte p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapSpritePool.SpriteAtlasEnum in slot 2, with an object result.
        /// </summary>
        public static object __FixFunction_227__(this Fixer self, object p0, object p1, MapSpritePool.SpriteAtlasEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to RouteDataBase.StatusEnum, the type 43 passes in.
        /// </summary>
        public static RouteDataBase.StatusEnum __FixFunction_228__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            RouteDataBase.StatusEnum result = (RouteDataBase.StatusEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to RouteDataBase.TargetTypeEnum.
        /// </summary>
        public static RouteDataBase.TargetTypeEnum __FixFunction_229__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            RouteDataBase.TargetTypeEnum result = (RouteDataBase.TargetTypeEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to RouteDataBase.RouteTypeEnum, the type 45, 46 and 49 pass in.
        /// </summary>
        public static RouteDataBase.RouteTypeEnum __FixFunction_230__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            RouteDataBase.RouteTypeEnum result = (RouteDataBase.RouteTypeEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A PlayerStatisticaType and then an int.
        /// </summary>
        public static void __FixFunction_231__(this Fixer self, object p0, PlayerStatisticaType p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A bool, a byte and an object, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_232__(this Fixer self, object p0, bool p1, byte p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MailType, an int and an object, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_233__(this Fixer self, object p0, MailType p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte and then an int.
        /// </summary>
        public static void __FixFunction_234__(this Fixer self, object p0, byte p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// No arguments and a bool result. This is the zero-argument counterpart of 14.
        /// </summary>
        public static bool __FixFunction_235__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints, then a ushort in slot 3.
        /// </summary>
        public static void __FixFunction_236__(this Fixer self, object p0, int p1, int p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// No object argument: a Vector2 in slot 0 and a ushort in slot 1.
        /// </summary>
        public static void __FixFunction_237__(this Fixer self, UnityEngine.Vector2 p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints only, with no result. It has the same inputs as 78 and 199.
        /// </summary>
        public static void __FixFunction_238__(this Fixer self, int p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to GameVersionResponse.ForceUpdateLevel.
        /// </summary>
        public static GameVersionResponse.ForceUpdateLevel __FixFunction_239__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GameVersionResponse.ForceUpdateLevel result = (GameVersionResponse.ForceUpdateLevel)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ForceUpdateLevel argument in slot 1.
        /// </summary>
        public static void __FixFunction_240__(this Fixer self, object p0, GameVersionResponse.ForceUpdateLevel p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, then a float.
        /// </summary>
        public static void __FixFunction_241__(this Fixer self, object p0, object p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is unboxed to System.DateTime, a struct, so a null result throws.
        /// </summary>
        public static System.DateTime __FixFunction_242__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            System.DateTime result = (System.DateTime)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A DateTime is boxed into slot 1 as a copy.
        /// </summary>
        public static void __FixFunction_243__(this Fixer self, object p0, System.DateTime p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to IconAnchor.
        /// </summary>
        public static IconAnchor __FixFunction_244__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            IconAnchor result = (IconAnchor)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An IconAnchor argument in slot 1.
        /// </summary>
        public static void __FixFunction_245__(this Fixer self, object p0, IconAnchor p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Seven slots: two objects, a float, three bools and an IconAnchor. The three bools differ
        /// only by slots 3 to 5.
        /// </summary>
        public static object __FixFunction_246__(this Fixer self, object p0, object p1, float p2, bool p3, bool p4, bool p5, IconAnchor p6)
        {
            object[] _p_ = Fixer.Get(7);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2 in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_247__(this Fixer self, object p0, UnityEngine.Vector2 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int between objects, in slot 2.
        /// </summary>
        public static void __FixFunction_248__(this Fixer self, object p0, object p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single int argument and no result.
        /// </summary>
        public static void __FixFunction_249__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An IconAnchor and a Vector2, with an object result.
        /// </summary>
        public static object __FixFunction_250__(this Fixer self, object p0, IconAnchor p1, UnityEngine.Vector2 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An IconAnchor, an int and a Vector2, in slots 1 to 3.
        /// </summary>
        public static object __FixFunction_251__(this Fixer self, object p0, IconAnchor p1, int p2, UnityEngine.Vector2 p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to GuideEnum.
        /// </summary>
        public static GuideEnum __FixFunction_252__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GuideEnum result = (GuideEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideEnum argument in slot 1.
        /// </summary>
        public static void __FixFunction_253__(this Fixer self, object p0, GuideEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to GuideArrowLevel.
        /// </summary>
        public static GuideArrowLevel __FixFunction_254__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GuideArrowLevel result = (GuideArrowLevel)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideArrowLevel argument in slot 1.
        /// </summary>
        public static void __FixFunction_255__(this Fixer self, object p0, GuideArrowLevel p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to GuidePriority.
        /// </summary>
        public static GuidePriority __FixFunction_256__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GuidePriority result = (GuidePriority)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuidePriority argument in slot 1.
        /// </summary>
        public static void __FixFunction_257__(this Fixer self, object p0, GuidePriority p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A WINDOW_DEF argument in slot 1.
        /// </summary>
        public static void __FixFunction_258__(this Fixer self, object p0, WINDOW_DEF p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A GuideEnum in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_259__(this Fixer self, object p0, GuideEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideEnum and then an int.
        /// </summary>
        public static void __FixFunction_260__(this Fixer self, object p0, GuideEnum p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort and then a GuidePriority.
        /// </summary>
        public static void __FixFunction_261__(this Fixer self, object p0, ushort p1, GuidePriority p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Ushort in and ushort out. The argument is boxed as UInt16, and the result must be one.
        /// </summary>
        public static ushort __FixFunction_262__(this Fixer self, object p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideArrowLevel in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_263__(this Fixer self, object p0, GuideArrowLevel p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Six slots: object, int, three Vector2 values in slots 2 to 4, and a GuideArrowLevel in
        /// slot 5.
        /// </summary>
        public static object __FixFunction_264__(this Fixer self, object p0, int p1, UnityEngine.Vector2 p2, UnityEngine.Vector2 p3, UnityEngine.Vector2 p4, GuideArrowLevel p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideEnum and a float, with an object result.
        /// </summary>
        public static object __FixFunction_265__(this Fixer self, object p0, GuideEnum p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GuideArrowLevel, an int and a Vector2, with an object result.
        /// </summary>
        public static object __FixFunction_266__(this Fixer self, object p0, GuideArrowLevel p1, int p2, UnityEngine.Vector2 p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Five slots: object, two ints, a MapCellStateEnum and an object, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_267__(this Fixer self, object p0, int p1, int p2, MapEnumManager.MapCellStateEnum p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Like 267 with a Vector2 inserted in slot 3, which moves the state and the object to
        /// slots 4 and 5.
        /// </summary>
        public static bool __FixFunction_268__(this Fixer self, object p0, int p1, int p2, UnityEngine.Vector2 p3, MapEnumManager.MapCellStateEnum p4, object p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MapCellMenuPanel.MapMenuVolume in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_269__(this Fixer self, object p0, MapCellMenuPanel.MapMenuVolume p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ProgressEvent and a float after two objects.
        /// </summary>
        public static void __FixFunction_270__(this Fixer self, object p0, object p1, ProgressEvent p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A LaunchPromptPop.Result argument in slot 1.
        /// </summary>
        public static void __FixFunction_271__(this Fixer self, object p0, LaunchPromptPop.Result p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects and a float, with an object result.
        /// </summary>
        public static object __FixFunction_272__(this Fixer self, object p0, object p1, object p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool between two objects, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_273__(this Fixer self, object p0, bool p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int and a ushort, with an object result.
        /// </summary>
        public static object __FixFunction_274__(this Fixer self, object p0, int p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float then a bool after two objects, with no result.
        /// </summary>
        public static void __FixFunction_275__(this Fixer self, object p0, object p1, float p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same inputs as 275, returning object.
        /// </summary>
        public static object __FixFunction_276__(this Fixer self, object p0, object p1, float p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three objects and a bool, returning object.
        /// </summary>
        public static object __FixFunction_277__(this Fixer self, object p0, object p1, object p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ushorts then an object.
        /// </summary>
        public static void __FixFunction_278__(this Fixer self, object p0, ushort p1, ushort p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ushorts in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_279__(this Fixer self, object p0, ushort p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects and a bool, with no result. It is the void twin of 277.
        /// </summary>
        public static void __FixFunction_280__(this Fixer self, object p0, object p1, object p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A bool and then a ushort.
        /// </summary>
        public static void __FixFunction_281__(this Fixer self, object p0, bool p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A short and then a byte.
        /// </summary>
        public static void __FixFunction_282__(this Fixer self, object p0, short p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int and then a LegionPost.Value.
        /// </summary>
        public static void __FixFunction_283__(this Fixer self, object p0, int p1, LegionPost.Value p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, a short and a byte.
        /// </summary>
        public static void __FixFunction_284__(this Fixer self, object p0, object p1, short p2, byte p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A RouteTypeEnum, an int and a bool, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_285__(this Fixer self, object p0, RouteDataBase.RouteTypeEnum p1, int p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two bytes in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_286__(this Fixer self, object p0, byte p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte, a short and an int, each boxed as its own type.
        /// </summary>
        public static void __FixFunction_287__(this Fixer self, object p0, byte p1, short p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five slots: object, RouteTypeEnum, int, ushort, bool. It is 285 with a ushort inserted
        /// in slot 3.
        /// </summary>
        public static void __FixFunction_288__(this Fixer self, object p0, RouteDataBase.RouteTypeEnum p1, int p2, ushort p3, bool p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Four ints in slots 1 to 4, told apart only by order.
        /// </summary>
        public static void __FixFunction_289__(this Fixer self, object p0, int p1, int p2, int p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort, then three objects.
        /// </summary>
        public static void __FixFunction_290__(this Fixer self, object p0, ushort p1, object p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte, then two objects.
        /// </summary>
        public static void __FixFunction_291__(this Fixer self, object p0, byte p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort in slot 2, between objects.
        /// </summary>
        public static void __FixFunction_292__(this Fixer self, object p0, object p1, ushort p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int, then three ushorts in slots 2 to 4.
        /// </summary>
        public static void __FixFunction_293__(this Fixer self, object p0, int p1, ushort p2, ushort p3, ushort p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int and then a ushort.
        /// </summary>
        public static void __FixFunction_294__(this Fixer self, object p0, int p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single ushort argument, with the result cast to HeadPhotoVerifier.Result.
        /// </summary>
        public static HeadPhotoVerifier.Result __FixFunction_295__(this Fixer self, ushort p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            HeadPhotoVerifier.Result result = (HeadPhotoVerifier.Result)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single ushort argument and a Boolean result.
        /// </summary>
        public static bool __FixFunction_296__(this Fixer self, ushort p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A HintConst between two objects.
        /// </summary>
        public static void __FixFunction_297__(this Fixer self, object p0, HintConst p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BuildingType is the only input, and the result is unboxed to int.
        /// </summary>
        public static int __FixFunction_298__(this Fixer self, BuildingType p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// No object argument: a CenterbaseWindow.PageIndex in slot 0 and a bool in slot 1.
        /// </summary>
        public static void __FixFunction_299__(this Fixer self, CenterbaseWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same shape as 299 with HospitalWindow.PageIndex in slot 0.
        /// </summary>
        public static void __FixFunction_300__(this Fixer self, HospitalWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same shape with InfantryBattalionWindow.PageIndex in slot 0.
        /// </summary>
        public static void __FixFunction_301__(this Fixer self, InfantryBattalionWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same shape with CavalryBattalionWindow.PageIndex in slot 0.
        /// </summary>
        public static void __FixFunction_302__(this Fixer self, CavalryBattalionWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same shape with ArtilleryBattalionWindow.PageIndex in slot 0.
        /// </summary>
        public static void __FixFunction_303__(this Fixer self, ArtilleryBattalionWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// ArsenalWindow.PageIndex, then an object, then a bool: three slots, one more than its
        /// neighbours.
        /// </summary>
        public static void __FixFunction_304__(this Fixer self, ArsenalWindow.PageIndex p0, object p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// TowerWindow.PageIndex and a bool.
        /// </summary>
        public static void __FixFunction_305__(this Fixer self, TowerWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// StaffWindow.PageIndex and a bool.
        /// </summary>
        public static void __FixFunction_306__(this Fixer self, StaffWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// WarehouseWindow.PageIndex and a bool.
        /// </summary>
        public static void __FixFunction_307__(this Fixer self, WarehouseWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// BarracksWindow.PageIndex and a bool.
        /// </summary>
        public static void __FixFunction_308__(this Fixer self, BarracksWindow.PageIndex p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte comes first, then SourceBuildingWindow.PageIndex and a bool.
        /// </summary>
        public static void __FixFunction_309__(this Fixer self, byte p0, SourceBuildingWindow.PageIndex p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BuildingType and a byte, with no object argument.
        /// </summary>
        public static void __FixFunction_310__(this Fixer self, BuildingType p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// One int input and three out bytes, each wrapped in its own RefOutParam&lt;byte&gt;.
        /// </summary>
        public static void __FixFunction_311__(this Fixer self, int p0, out byte p1, out byte p2, out byte p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            // Each out byte is set to 0 before it is read for its wrapper, as C# requires for out
            // parameters.
            p1 = 0;
            _p_[1] = new RefOutParam<byte>(p1);
            p2 = 0;
            _p_[2] = new RefOutParam<byte>(p2);
            p3 = 0;
            _p_[3] = new RefOutParam<byte>(p3);
            self.Method.Invoke(null, _p_);
            // The three bytes are copied back in slot order after Invoke. Each one reads its own
            // wrapper, in slots 1, 2 and 3.
            p1 = ((RefOutParam<byte>)_p_[1]).Value;
            p2 = ((RefOutParam<byte>)_p_[2]).Value;
            p3 = ((RefOutParam<byte>)_p_[3]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three bytes only, with an int result.
        /// </summary>
        public static int __FixFunction_312__(this Fixer self, byte p0, byte p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int result plus a ref object carried in slot 0.
        /// </summary>
        public static int __FixFunction_313__(this Fixer self, ref object p0)
        {
            object[] _p_ = Fixer.Get(1);
            // The caller's current reference seeds the wrapper.
            _p_[0] = new RefOutParam<object>(p0);
            int result = (int)self.Method.Invoke(null, _p_);
            // After the call the caller's variable takes the wrapper's Value. This happens before
            // Put, so the slot is still this method's.
            p0 = ((RefOutParam<object>)_p_[0]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float result, with an out int in the middle slot between a float input and an object.
        /// </summary>
        public static float __FixFunction_314__(this Fixer self, float p0, out int p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            // p1 is set to 0 so it can be read when building its wrapper.
            p1 = 0;
            _p_[1] = new RefOutParam<int>(p1);
            _p_[2] = p2;
            float result = (float)self.Method.Invoke(null, _p_);
            // The out int is copied back before Put and before the float result is returned.
            p1 = ((RefOutParam<int>)_p_[1]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector3 in slot 1, with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_315__(this Fixer self, object p0, UnityEngine.Vector3 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single int argument and a Boolean result.
        /// </summary>
        public static bool __FixFunction_316__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector3 between two objects, with the result unboxed to Vector2.
        /// </summary>
        public static UnityEngine.Vector2 __FixFunction_317__(this Fixer self, object p0, UnityEngine.Vector3 p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            UnityEngine.Vector2 result = (UnityEngine.Vector2)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single byte argument and a Boolean result.
        /// </summary>
        public static bool __FixFunction_318__(this Fixer self, byte p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two Vector2 values only, with a float result.
        /// </summary>
        public static float __FixFunction_319__(this Fixer self, UnityEngine.Vector2 p0, UnityEngine.Vector2 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float and an int, with a float result. A boxed double from the target throws on the
        /// cast.
        /// </summary>
        public static float __FixFunction_320__(this Fixer self, float p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ViewStateTransition.ViewState in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_321__(this Fixer self, object p0, ViewStateTransition.ViewState p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects and two floats, returning object.
        /// </summary>
        public static object __FixFunction_322__(this Fixer self, object p0, object p1, float p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to ViewStateTransition.ViewState.
        /// </summary>
        public static ViewStateTransition.ViewState __FixFunction_323__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ViewStateTransition.ViewState result = (ViewStateTransition.ViewState)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Four ints and an object, in slots 0 to 4, with an int result. The object comes last here
        /// rather than first.
        /// </summary>
        public static int __FixFunction_324__(this Fixer self, int p0, int p1, int p2, int p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, a Vector2 and a float, returning object.
        /// </summary>
        public static object __FixFunction_325__(this Fixer self, object p0, object p1, UnityEngine.Vector2 p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int, then an object, with no result.
        /// </summary>
        public static void __FixFunction_326__(this Fixer self, int p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, then two Vector2 values in slots 2 and 3.
        /// </summary>
        public static void __FixFunction_327__(this Fixer self, object p0, object p1, UnityEngine.Vector2 p2, UnityEngine.Vector2 p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, a Vector3, a byte and an int.
        /// </summary>
        public static void __FixFunction_328__(this Fixer self, object p0, object p1, UnityEngine.Vector3 p2, byte p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same as 328 with a UnityEngine.TextAnchor added in slot 5.
        /// </summary>
        public static void __FixFunction_329__(this Fixer self, object p0, object p1, UnityEngine.Vector3 p2, byte p3, int p4, UnityEngine.TextAnchor p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints, with the result cast to MapEnumManager.MapSpecialType. That type is distinct
        /// from MapDataSpecial.MapSpecialType used in 222.
        /// </summary>
        public static MapEnumManager.MapSpecialType __FixFunction_330__(this Fixer self, object p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            MapEnumManager.MapSpecialType result = (MapEnumManager.MapSpecialType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Int in and int out, in a single slot.
        /// </summary>
        public static int __FixFunction_331__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Eight floats in slots 0 to 7 and a Boolean result. Each float is boxed separately, and
        /// only their order tells them apart.
        /// </summary>
        public static bool __FixFunction_332__(this Fixer self, float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7)
        {
            object[] _p_ = Fixer.Get(8);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            _p_[7] = p7;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, then a Vector2.
        /// </summary>
        public static void __FixFunction_333__(this Fixer self, object p0, object p1, UnityEngine.Vector2 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A float argument and a float result.
        /// </summary>
        public static float __FixFunction_334__(this Fixer self, object p0, float p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A byte and then a Vector2.
        /// </summary>
        public static void __FixFunction_335__(this Fixer self, object p0, byte p1, UnityEngine.Vector2 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two Vector2 values and then a bool.
        /// </summary>
        public static void __FixFunction_336__(this Fixer self, object p0, UnityEngine.Vector2 p1, UnityEngine.Vector2 p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two floats in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_337__(this Fixer self, object p0, float p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An ArsenalWindow.PageIndex after an object. Unlike 304, the page value is not first
        /// here.
        /// </summary>
        public static void __FixFunction_338__(this Fixer self, object p0, ArsenalWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BuildingType and a byte after an object. It is 310 with an object in front.
        /// </summary>
        public static void __FixFunction_339__(this Fixer self, object p0, BuildingType p1, byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An ArtilleryBattalionWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_340__(this Fixer self, object p0, ArtilleryBattalionWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BarracksWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_341__(this Fixer self, object p0, BarracksWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CavalryBattalionWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_342__(this Fixer self, object p0, CavalryBattalionWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CenterbaseWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_343__(this Fixer self, object p0, CenterbaseWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An InfantryBattalionWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_344__(this Fixer self, object p0, InfantryBattalionWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A SourceBuildingWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_345__(this Fixer self, object p0, SourceBuildingWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A StaffWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_346__(this Fixer self, object p0, StaffWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TowerWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_347__(this Fixer self, object p0, TowerWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A bool in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_348__(this Fixer self, object p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A HospitalWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_349__(this Fixer self, object p0, HospitalWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A SourceBuildingType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_350__(this Fixer self, object p0, SourceBuildingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ref object sits in the middle slot, wrapped, between two plain objects.
        /// </summary>
        public static void __FixFunction_351__(this Fixer self, object p0, ref object p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            // The wrapper takes the caller's current p1. Slot 2 is filled after it, so the layout
            // stays in parameter order.
            _p_[1] = new RefOutParam<object>(p1);
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            // p1 is refreshed from the wrapper before the array is handed back.
            p1 = ((RefOutParam<object>)_p_[1]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A WarehouseWindow.PageIndex in slot 1.
        /// </summary>
        public static void __FixFunction_352__(this Fixer self, object p0, WarehouseWindow.PageIndex p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A Vector3 and then an int.
        /// </summary>
        public static void __FixFunction_353__(this Fixer self, object p0, UnityEngine.Vector3 p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ViewStateTransition.ViewState after two objects.
        /// </summary>
        public static void __FixFunction_354__(this Fixer self, object p0, object p1, ViewStateTransition.ViewState p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ViewType comes first, then an object and an int, with an object result.
        /// </summary>
        public static object __FixFunction_355__(this Fixer self, ViewType p0, object p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to ViewType.
        /// </summary>
        public static ViewType __FixFunction_356__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ViewType result = (ViewType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ViewType argument in slot 1.
        /// </summary>
        public static void __FixFunction_357__(this Fixer self, object p0, ViewType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ViewType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_358__(this Fixer self, object p0, ViewType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two floats and then a byte.
        /// </summary>
        public static void __FixFunction_359__(this Fixer self, object p0, float p1, float p2, byte p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A PageEvent and then an int.
        /// </summary>
        public static void __FixFunction_360__(this Fixer self, object p0, PageEvent p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints and an object after p0, returning object.
        /// </summary>
        public static object __FixFunction_361__(this Fixer self, object p0, int p1, int p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An object, a bool and an object after p0, returning object.
        /// </summary>
        public static object __FixFunction_362__(this Fixer self, object p0, object p1, bool p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An object, an int and a float after p0, returning object.
        /// </summary>
        public static object __FixFunction_363__(this Fixer self, object p0, object p1, int p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single ref object in slot 0, with no result.
        /// </summary>
        public static void __FixFunction_364__(this Fixer self, ref object p0)
        {
            object[] _p_ = Fixer.Get(1);
            // The wrapper is seeded with the caller's reference, null included.
            _p_[0] = new RefOutParam<object>(p0);
            self.Method.Invoke(null, _p_);
            // The caller's variable is replaced by the wrapper's Value before Put.
            p0 = ((RefOutParam<object>)_p_[0]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A LoopListDirection in slot 1.
        /// </summary>
        public static void __FixFunction_365__(this Fixer self, object p0, LoopListDirection p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to LoopListDirection.
        /// </summary>
        public static LoopListDirection __FixFunction_366__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LoopListDirection result = (LoopListDirection)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A LoopListAligment in slot 1.
        /// </summary>
        public static void __FixFunction_367__(this Fixer self, object p0, LoopListAligment p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to LoopListAligment.
        /// </summary>
        public static LoopListAligment __FixFunction_368__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LoopListAligment result = (LoopListAligment)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A LoopListController.UpdataDirction in slot 1.
        /// </summary>
        public static void __FixFunction_369__(this Fixer self, object p0, LoopListController.UpdataDirction p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects, then an UpdataDirction in slot 3.
        /// </summary>
        public static void __FixFunction_370__(this Fixer self, object p0, object p1, object p2, LoopListController.UpdataDirction p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An UpdataDirction in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_371__(this Fixer self, object p0, LoopListController.UpdataDirction p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int in slot 1, with the result unboxed to DateTime.
        /// </summary>
        public static System.DateTime __FixFunction_372__(this Fixer self, object p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            System.DateTime result = (System.DateTime)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints, with an int result.
        /// </summary>
        public static int __FixFunction_373__(this Fixer self, object p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three ints, with an int result.
        /// </summary>
        public static int __FixFunction_374__(this Fixer self, object p0, int p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A uint in slot 1 is boxed as UInt32. A value above int.MaxValue, such as 3000000000,
        /// keeps its full size.
        /// </summary>
        public static void __FixFunction_375__(this Fixer self, object p0, uint p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int between two objects, returning object.
        /// </summary>
        public static object __FixFunction_376__(this Fixer self, object p0, int p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, with the result unboxed to decimal.
        /// </summary>
        public static decimal __FixFunction_377__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            decimal result = (decimal)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A BuildingType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_378__(this Fixer self, object p0, BuildingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is unboxed to sbyte. A boxed byte 255 does not become -1; the unboxing
        /// throws.
        /// </summary>
        public static sbyte __FixFunction_379__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            sbyte result = (sbyte)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects and a ushort, returning object.
        /// </summary>
        public static object __FixFunction_380__(this Fixer self, object p0, object p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_381__(this Fixer self, object p0, StatusPropertyType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to ChatMessageType.
        /// </summary>
        public static ChatMessageType __FixFunction_382__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ChatMessageType result = (ChatMessageType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints and then two objects.
        /// </summary>
        public static void __FixFunction_383__(this Fixer self, object p0, int p1, int p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort result plus one out byte wrapped in slot 1.
        /// </summary>
        public static ushort __FixFunction_384__(this Fixer self, object p0, out byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            // p1 is zeroed so the wrapper construction can read it.
            p1 = 0;
            _p_[1] = new RefOutParam<byte>(p1);
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            // The out byte is copied back before Put and before the ushort result is returned.
            p1 = ((RefOutParam<byte>)_p_[1]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A SourceBuildingType in slot 1 and an out byte in slot 2, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_385__(this Fixer self, object p0, SourceBuildingType p1, out byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            // The out byte starts at 0 to satisfy definite assignment before its read on the next
            // line.
            p2 = 0;
            _p_[2] = new RefOutParam<byte>(p2);
            bool result = (bool)self.Method.Invoke(null, _p_);
            // The byte is read back from slot 2 after Invoke and before Put.
            p2 = ((RefOutParam<byte>)_p_[2]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The same pattern as 385 with an int in slot 1 instead of SourceBuildingType.
        /// </summary>
        public static bool __FixFunction_386__(this Fixer self, object p0, int p1, out byte p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            p2 = 0;
            _p_[2] = new RefOutParam<byte>(p2);
            bool result = (bool)self.Method.Invoke(null, _p_);
            p2 = ((RefOutParam<byte>)_p_[2]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A SourceBuildingType in slot 1 and an int result.
        /// </summary>
        public static int __FixFunction_387__(this Fixer self, object p0, SourceBuildingType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ConditionType in slot 1.
        /// </summary>
        public static void __FixFunction_388__(this Fixer self, object p0, ConditionType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to ConditionType.
        /// </summary>
        public static ConditionType __FixFunction_389__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ConditionType result = (ConditionType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ConditionType, an int and a ushort, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_390__(this Fixer self, object p0, ConditionType p1, int p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three ints only, with a float result.
        /// </summary>
        public static float __FixFunction_391__(this Fixer self, int p0, int p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GoodsType in slot 1.
        /// </summary>
        public static void __FixFunction_392__(this Fixer self, object p0, GoodsType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to GoodsType.
        /// </summary>
        public static GoodsType __FixFunction_393__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GoodsType result = (GoodsType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A GoodsPriceType in slot 1.
        /// </summary>
        public static void __FixFunction_394__(this Fixer self, object p0, GoodsPriceType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to GoodsPriceType.
        /// </summary>
        public static GoodsPriceType __FixFunction_395__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            GoodsPriceType result = (GoodsPriceType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A byte in slot 1, with the result unboxed to decimal.
        /// </summary>
        public static decimal __FixFunction_396__(this Fixer self, object p0, byte p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            decimal result = (decimal)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ushorts, a byte and an object, in slots 1 to 4.
        /// </summary>
        public static void __FixFunction_397__(this Fixer self, object p0, ushort p1, ushort p2, byte p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Eight slots: object, MapCellStateEnum, bool, three objects, int, object. The three
        /// consecutive objects in slots 3 to 5 are told apart only by order.
        /// </summary>
        public static void __FixFunction_398__(this Fixer self, object p0, MapEnumManager.MapCellStateEnum p1, bool p2, object p3, object p4, object p5, int p6, object p7)
        {
            object[] _p_ = Fixer.Get(8);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            _p_[7] = p7;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five ints in slots 1 to 5.
        /// </summary>
        public static void __FixFunction_399__(this Fixer self, object p0, int p1, int p2, int p3, int p4, int p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Four ints, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_400__(this Fixer self, object p0, int p1, int p2, int p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MapCellStateEnum in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_401__(this Fixer self, object p0, MapEnumManager.MapCellStateEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to MapDataBase.MapDataType.
        /// </summary>
        public static MapDataBase.MapDataType __FixFunction_402__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapDataBase.MapDataType result = (MapDataBase.MapDataType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MapDataBase.MapDataType in slot 1.
        /// </summary>
        public static void __FixFunction_403__(this Fixer self, object p0, MapDataBase.MapDataType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// No arguments, with the result unboxed to UnityEngine.LayerMask, a struct; a null result
        /// throws.
        /// </summary>
        public static UnityEngine.LayerMask __FixFunction_404__(this Fixer self)
        {
            object[] _p_ = Fixer.Get(0);
            UnityEngine.LayerMask result = (UnityEngine.LayerMask)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType and then an int.
        /// </summary>
        public static void __FixFunction_405__(this Fixer self, object p0, StatusPropertyType p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A StatusPropertyType in slot 1, with the result unboxed to decimal.
        /// </summary>
        public static decimal __FixFunction_406__(this Fixer self, object p0, StatusPropertyType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            decimal result = (decimal)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType in slot 1 and an int result.
        /// </summary>
        public static int __FixFunction_407__(this Fixer self, object p0, StatusPropertyType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to StatusPropertyType.
        /// </summary>
        public static StatusPropertyType __FixFunction_408__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            StatusPropertyType result = (StatusPropertyType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A short in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_409__(this Fixer self, object p0, short p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType is the only input, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_410__(this Fixer self, StatusPropertyType p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType and an int, with no object argument, returning object.
        /// </summary>
        public static object __FixFunction_411__(this Fixer self, StatusPropertyType p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A StatusPropertyType in slot 1, with no result.
        /// </summary>
        public static void __FixFunction_412__(this Fixer self, object p0, StatusPropertyType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single int argument, with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_413__(this Fixer self, int p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BindPlatForm.
        /// </summary>
        public static BindPlatForm __FixFunction_414__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BindPlatForm result = (BindPlatForm)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three bools in slots 1 to 3, told apart only by order.
        /// </summary>
        public static void __FixFunction_415__(this Fixer self, object p0, bool p1, bool p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three ints in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_416__(this Fixer self, object p0, int p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two shorts in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_417__(this Fixer self, object p0, short p1, short p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int and then a float, with a float result.
        /// </summary>
        public static float __FixFunction_418__(this Fixer self, int p0, float p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CommonCfgType and then a bool, returning object.
        /// </summary>
        public static object __FixFunction_419__(this Fixer self, object p0, CommonCfgType p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Boolean result and an out int in slot 1.
        /// </summary>
        public static bool __FixFunction_420__(this Fixer self, object p0, out int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            // p1 is zeroed before the wrapper reads it.
            p1 = 0;
            _p_[1] = new RefOutParam<int>(p1);
            bool result = (bool)self.Method.Invoke(null, _p_);
            // The out int is copied back before Put, so the value the caller sees is read while
            // the array is still held.
            p1 = ((RefOutParam<int>)_p_[1]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single ushort argument, with the result unboxed to int.
        /// </summary>
        public static int __FixFunction_421__(this Fixer self, ushort p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort between two objects, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_422__(this Fixer self, object p0, ushort p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Six slots: two objects, two ints, an object and a GetPhotoAndCrop.OpenMethod.
        /// </summary>
        public static void __FixFunction_423__(this Fixer self, object p0, object p1, int p2, int p3, object p4, GetPhotoAndCrop.OpenMethod p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Like 423 without the object in slot 4, so OpenMethod moves to slot 4.
        /// </summary>
        public static void __FixFunction_424__(this Fixer self, object p0, object p1, int p2, int p3, GetPhotoAndCrop.OpenMethod p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints and then a byte.
        /// </summary>
        public static void __FixFunction_425__(this Fixer self, object p0, int p1, int p2, byte p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An object, a bool and an sbyte after p0. The sbyte is boxed as SByte, so -1 stays -1.
        /// </summary>
        public static void __FixFunction_426__(this Fixer self, object p0, object p1, bool p2, sbyte p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An object result plus two out objects, wrapped in slots 2 and 3, after an int in slot 1.
        /// </summary>
        public static object __FixFunction_427__(this Fixer self, object p0, int p1, out object p2, out object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            // Both outs start as null so each can be read when its wrapper is built.
            p2 = null;
            _p_[2] = new RefOutParam<object>(p2);
            p3 = null;
            _p_[3] = new RefOutParam<object>(p3);
            object result = (object)self.Method.Invoke(null, _p_);
            // The outs are copied back in slot order after Invoke, and result is held until Put
            // has run.
            p2 = ((RefOutParam<object>)_p_[2]).Value;
            p3 = ((RefOutParam<object>)_p_[3]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ushort and an int, with no object argument, returning object.
        /// </summary>
        public static object __FixFunction_428__(this Fixer self, ushort p0, int p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ints and then an OpenMethod in slot 3.
        /// </summary>
        public static void __FixFunction_429__(this Fixer self, object p0, int p1, int p2, GetPhotoAndCrop.OpenMethod p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A ushort result with two out ushorts, carried in slots 1 and 2.
        /// </summary>
        public static ushort __FixFunction_430__(this Fixer self, object p0, out ushort p1, out ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            // Each out is zeroed before its wrapper reads it.
            p1 = 0;
            _p_[1] = new RefOutParam<ushort>(p1);
            p2 = 0;
            _p_[2] = new RefOutParam<ushort>(p2);
            ushort result = (ushort)self.Method.Invoke(null, _p_);
            // Both outs are copied back after Invoke and before Put.
            p1 = ((RefOutParam<ushort>)_p_[1]).Value;
            p2 = ((RefOutParam<ushort>)_p_[2]).Value;
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three ushorts only, returning object.
        /// </summary>
        public static object __FixFunction_431__(this Fixer self, ushort p0, ushort p1, ushort p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, with the result unboxed to float.
        /// </summary>
        public static float __FixFunction_432__(this Fixer self, object p0, object p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            float result = (float)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A PromptResult and two objects after p0, returning object.
        /// </summary>
        public static object __FixFunction_433__(this Fixer self, object p0, PromptResult p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An nint in slot 2 is boxed as IntPtr, so its size follows the process's pointer width.
        /// </summary>
        public static void __FixFunction_434__(this Fixer self, object p0, object p1, nint p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, a UnityEngine.Color and an int. The Color is boxed as a struct copy.
        /// </summary>
        public static void __FixFunction_435__(this Fixer self, object p0, object p1, UnityEngine.Color p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A Color and then an int.
        /// </summary>
        public static void __FixFunction_436__(this Fixer self, object p0, UnityEngine.Color p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Four objects, then an int in slot 4.
        /// </summary>
        public static void __FixFunction_437__(this Fixer self, object p0, object p1, object p2, object p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MapBorderItem.Role.
        /// </summary>
        public static MapBorderItem.Role __FixFunction_438__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MapBorderItem.Role result = (MapBorderItem.Role)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A MapBorderItem.Role in slot 1.
        /// </summary>
        public static void __FixFunction_439__(this Fixer self, object p0, MapBorderItem.Role p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int, a Vector2Int and a Role, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_440__(this Fixer self, object p0, int p1, UnityEngine.Vector2Int p2, MapBorderItem.Role p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two ints and then a Vector2Int.
        /// </summary>
        public static void __FixFunction_441__(this Fixer self, object p0, int p1, int p2, UnityEngine.Vector2Int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapEnumManager.MapFunctionEnum in slot 1.
        /// </summary>
        public static void __FixFunction_442__(this Fixer self, object p0, MapEnumManager.MapFunctionEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Eight slots: object, two ints, a Vector2, a MapCellStateEnum, an object and two floats.
        /// </summary>
        public static void __FixFunction_443__(this Fixer self, object p0, int p1, int p2, UnityEngine.Vector2 p3, MapEnumManager.MapCellStateEnum p4, object p5, float p6, float p7)
        {
            object[] _p_ = Fixer.Get(8);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            _p_[7] = p7;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Like 443 without the object in slot 5, so the floats move to slots 5 and 6.
        /// </summary>
        public static void __FixFunction_444__(this Fixer self, object p0, int p1, int p2, UnityEngine.Vector2 p3, MapEnumManager.MapCellStateEnum p4, float p5, float p6)
        {
            object[] _p_ = Fixer.Get(7);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapMenuVolume is the only input, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_445__(this Fixer self, MapCellMenuPanel.MapMenuVolume p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A RemindTip.State in slot 1.
        /// </summary>
        public static void __FixFunction_446__(this Fixer self, object p0, RemindTip.State p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapEnumManager.MarchType is the only input, and the result is returned as object.
        /// </summary>
        public static object __FixFunction_447__(this Fixer self, MapEnumManager.MarchType p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CampEnum, a TroopEnum and an object, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_448__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, BattleEnumManager.TroopEnum p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum after two objects, with a Boolean result.
        /// </summary>
        public static bool __FixFunction_449__(this Fixer self, object p0, object p1, BattleEnumManager.TroopEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector3 in slot 1 and an object result.
        /// </summary>
        public static object __FixFunction_450__(this Fixer self, object p0, UnityEngine.Vector3 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to BattleEnumManager.ActionEnum.
        /// </summary>
        public static BattleEnumManager.ActionEnum __FixFunction_451__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            BattleEnumManager.ActionEnum result = (BattleEnumManager.ActionEnum)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An ActionEnum in slot 1.
        /// </summary>
        public static void __FixFunction_452__(this Fixer self, object p0, BattleEnumManager.ActionEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleCavalryScript.AnimatorState and a float.
        /// </summary>
        public static void __FixFunction_453__(this Fixer self, object p0, BattleCavalryScript.AnimatorState p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleFirelockScript.AnimatorState in slot 1.
        /// </summary>
        public static void __FixFunction_454__(this Fixer self, object p0, BattleFirelockScript.AnimatorState p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleCannonScript.AnimatorState and an int.
        /// </summary>
        public static void __FixFunction_455__(this Fixer self, object p0, BattleCannonScript.AnimatorState p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Six slots: two objects, two Vector3 values, a CampEnum and a TroopEnum.
        /// </summary>
        public static void __FixFunction_456__(this Fixer self, object p0, object p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3, BattleEnumManager.CampEnum p4, BattleEnumManager.TroopEnum p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CampEnum after two objects, returning object.
        /// </summary>
        public static object __FixFunction_457__(this Fixer self, object p0, object p1, BattleEnumManager.CampEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A CampEnum and a Vector3, returning object.
        /// </summary>
        public static object __FixFunction_458__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, UnityEngine.Vector3 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector3 then a CampEnum, the reverse order of 458.
        /// </summary>
        public static void __FixFunction_459__(this Fixer self, object p0, UnityEngine.Vector3 p1, BattleEnumManager.CampEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A TroopEnum between two objects.
        /// </summary>
        public static void __FixFunction_460__(this Fixer self, object p0, BattleEnumManager.TroopEnum p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleEnumManager.BattleEventEnum, then two objects.
        /// </summary>
        public static void __FixFunction_461__(this Fixer self, object p0, BattleEnumManager.BattleEventEnum p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A BattleCavalryScript.AnimatorState and an int. It differs from 453 only in the int
        /// where 453 has a float.
        /// </summary>
        public static void __FixFunction_462__(this Fixer self, object p0, BattleCavalryScript.AnimatorState p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An ActionEnum and two ints.
        /// </summary>
        public static void __FixFunction_463__(this Fixer self, object p0, BattleEnumManager.ActionEnum p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A CampEnum and then an int.
        /// </summary>
        public static void __FixFunction_464__(this Fixer self, object p0, BattleEnumManager.CampEnum p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects and then a Vector3.
        /// </summary>
        public static void __FixFunction_465__(this Fixer self, object p0, object p1, UnityEngine.Vector3 p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A Vector3 in slot 1, with the result unboxed to Vector2.
        /// </summary>
        public static UnityEngine.Vector2 __FixFunction_466__(this Fixer self, object p0, UnityEngine.Vector3 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Vector2 result = (UnityEngine.Vector2)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two ushorts only, with no result.
        /// </summary>
        public static void __FixFunction_467__(this Fixer self, ushort p0, ushort p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A StatusPropertyType and two ints.
        /// </summary>
        public static void __FixFunction_468__(this Fixer self, object p0, StatusPropertyType p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects and an int, returning object.
        /// </summary>
        public static object __FixFunction_469__(this Fixer self, object p0, object p1, object p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects and two ints, returning object.
        /// </summary>
        public static object __FixFunction_470__(this Fixer self, object p0, object p1, int p2, int p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two objects, an int, then two objects, returning object.
        /// </summary>
        public static object __FixFunction_471__(this Fixer self, object p0, object p1, int p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float and then an int.
        /// </summary>
        public static void __FixFunction_472__(this Fixer self, object p0, float p1, int p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte and then a bool.
        /// </summary>
        public static void __FixFunction_473__(this Fixer self, object p0, byte p1, bool p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte and two bools, returning object.
        /// </summary>
        public static object __FixFunction_474__(this Fixer self, object p0, byte p1, bool p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ref object in the last slot, after two plain objects.
        /// </summary>
        public static void __FixFunction_475__(this Fixer self, object p0, object p1, ref object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            // The wrapper is created from the caller's current reference for slot 2.
            _p_[2] = new RefOutParam<object>(p2);
            self.Method.Invoke(null, _p_);
            // The caller's p2 is replaced with the wrapper's Value while the array is still held.
            p2 = ((RefOutParam<object>)_p_[2]).Value;
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int and a char after two objects, with the result unboxed to char.
        /// </summary>
        public static char __FixFunction_476__(this Fixer self, object p0, object p1, int p2, char p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            char result = (char)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A bool, then two objects.
        /// </summary>
        public static void __FixFunction_477__(this Fixer self, object p0, bool p1, object p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A single short argument and no result.
        /// </summary>
        public static void __FixFunction_478__(this Fixer self, short p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Three objects, then two ints.
        /// </summary>
        public static void __FixFunction_479__(this Fixer self, object p0, object p1, object p2, int p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to LegionRankType.
        /// </summary>
        public static LegionRankType __FixFunction_480__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionRankType result = (LegionRankType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int, an object and a LegionRankType, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_481__(this Fixer self, object p0, int p1, object p2, LegionRankType p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A LegionShowPropertyWindow.PropertyType in slot 1.
        /// </summary>
        public static void __FixFunction_482__(this Fixer self, object p0, LegionShowPropertyWindow.PropertyType p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to LegionShowPropertyWindow.PropertyType.
        /// </summary>
        public static LegionShowPropertyWindow.PropertyType __FixFunction_483__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            LegionShowPropertyWindow.PropertyType result = (LegionShowPropertyWindow.PropertyType)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two floats, then an object.
        /// </summary>
        public static void __FixFunction_484__(this Fixer self, object p0, float p1, float p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int, an object and a MapCell.StateEnum, in slots 1 to 3.
        /// </summary>
        public static void __FixFunction_485__(this Fixer self, object p0, int p1, object p2, MapCell.StateEnum p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An object, then a MapCell.StateEnum.
        /// </summary>
        public static void __FixFunction_486__(this Fixer self, object p0, object p1, MapCell.StateEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int, then a MapCell.StateEnum.
        /// </summary>
        public static void __FixFunction_487__(this Fixer self, object p0, int p1, MapCell.StateEnum p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A float between two objects.
        /// </summary>
        public static void __FixFunction_488__(this Fixer self, object p0, float p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A MapCell.StateEnum in slot 1.
        /// </summary>
        public static void __FixFunction_489__(this Fixer self, object p0, MapCell.StateEnum p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A SCENE_DEF, a byte and an object after p0.
        /// </summary>
        public static void __FixFunction_490__(this Fixer self, object p0, SCENE_DEF p1, byte p2, object p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to SCENE_DEF.
        /// </summary>
        public static SCENE_DEF __FixFunction_491__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            SCENE_DEF result = (SCENE_DEF)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A single bool argument, returning object.
        /// </summary>
        public static object __FixFunction_492__(this Fixer self, bool p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A byte, a bool and an sbyte after two objects.
        /// </summary>
        public static void __FixFunction_493__(this Fixer self, object p0, object p1, byte p2, bool p3, sbyte p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A NetChannels then a NetConnectName, in slots 1 and 2.
        /// </summary>
        public static void __FixFunction_494__(this Fixer self, object p0, NetChannels p1, NetConnectName p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A byte, a bool and an object after two objects.
        /// </summary>
        public static void __FixFunction_495__(this Fixer self, object p0, object p1, byte p2, bool p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to MyNetConnection.MyNetState.
        /// </summary>
        public static MyNetConnection.MyNetState __FixFunction_496__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            MyNetConnection.MyNetState result = (MyNetConnection.MyNetState)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A NetConnectName between two objects.
        /// </summary>
        public static void __FixFunction_497__(this Fixer self, object p0, NetConnectName p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two objects, then two floats.
        /// </summary>
        public static void __FixFunction_498__(this Fixer self, object p0, object p1, float p2, float p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A long and a bool, with no object argument. The long is boxed as Int64, so 1L is not a
        /// boxed Int32.
        /// </summary>
        public static object __FixFunction_499__(this Fixer self, long p0, bool p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// An int then a char, returning object.
        /// </summary>
        public static object __FixFunction_500__(this Fixer self, int p0, char p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A float, a uint and a bool after p0.
        /// </summary>
        public static void __FixFunction_501__(this Fixer self, object p0, float p1, uint p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A float, an object and a bool, with an int result.
        /// </summary>
        public static int __FixFunction_502__(this Fixer self, object p0, float p1, object p2, bool p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            int result = (int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A SCENE_DEF in slot 1.
        /// </summary>
        public static void __FixFunction_503__(this Fixer self, object p0, SCENE_DEF p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A SCENE_DEF, then an object.
        /// </summary>
        public static void __FixFunction_504__(this Fixer self, object p0, SCENE_DEF p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A SCENE_DEF in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_505__(this Fixer self, object p0, SCENE_DEF p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A WINDOW_DEF between two objects, returning object.
        /// </summary>
        public static object __FixFunction_506__(this Fixer self, object p0, WINDOW_DEF p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A WINDOW_DEF in slot 1 and a Boolean result.
        /// </summary>
        public static bool __FixFunction_507__(this Fixer self, object p0, WINDOW_DEF p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            bool result = (bool)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two floats after p0, returning object.
        /// </summary>
        public static object __FixFunction_508__(this Fixer self, object p0, float p1, float p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2 in slot 1, with the result unboxed to Vector2Int.
        /// </summary>
        public static UnityEngine.Vector2Int __FixFunction_509__(this Fixer self, object p0, UnityEngine.Vector2 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Vector2Int result = (UnityEngine.Vector2Int)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A Vector2 in slot 1 and a Vector2 result, each crossing as a boxed copy.
        /// </summary>
        public static UnityEngine.Vector2 __FixFunction_510__(this Fixer self, object p0, UnityEngine.Vector2 p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            UnityEngine.Vector2 result = (UnityEngine.Vector2)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Three bools after two objects.
        /// </summary>
        public static void __FixFunction_511__(this Fixer self, object p0, object p1, bool p2, bool p3, bool p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// A bool and then a ushort after two objects.
        /// </summary>
        public static void __FixFunction_512__(this Fixer self, object p0, object p1, bool p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The same inputs as 512, returning object.
        /// </summary>
        public static object __FixFunction_513__(this Fixer self, object p0, object p1, bool p2, ushort p3)
        {
            object[] _p_ = Fixer.Get(4);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A WINDOW_DEF between two objects, with no result. It is the void twin of 506.
        /// </summary>
        public static void __FixFunction_514__(this Fixer self, object p0, WINDOW_DEF p1, object p2)
        {
            object[] _p_ = Fixer.Get(3);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An int, an object and three ints after p0.
        /// </summary>
        public static void __FixFunction_515__(this Fixer self, object p0, int p1, object p2, int p3, int p4, int p5)
        {
            object[] _p_ = Fixer.Get(6);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Seven slots: object, two ints, two objects, two ints.
        /// </summary>
        public static void __FixFunction_516__(this Fixer self, object p0, int p1, int p2, object p3, object p4, int p5, int p6)
        {
            object[] _p_ = Fixer.Get(7);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            _p_[5] = p5;
            _p_[6] = p6;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Five objects, returning object.
        /// </summary>
        public static object __FixFunction_517__(this Fixer self, object p0, object p1, object p2, object p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// The result is cast to UnityEngine.SystemLanguage, the type 60, 61 and 520 pass in.
        /// </summary>
        public static UnityEngine.SystemLanguage __FixFunction_518__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            UnityEngine.SystemLanguage result = (UnityEngine.SystemLanguage)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A SystemLanguage in slot 1.
        /// </summary>
        public static void __FixFunction_519__(this Fixer self, object p0, UnityEngine.SystemLanguage p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// Two SystemLanguage values in slots 2 and 3, between objects, told apart only by order.
        /// </summary>
        public static void __FixFunction_520__(this Fixer self, object p0, object p1, UnityEngine.SystemLanguage p2, UnityEngine.SystemLanguage p3, object p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to WINDOW_DEF.
        /// </summary>
        public static WINDOW_DEF __FixFunction_521__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            WINDOW_DEF result = (WINDOW_DEF)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// Two Vector2 values and a WINDOW_DEF after two objects.
        /// </summary>
        public static void __FixFunction_522__(this Fixer self, object p0, object p1, UnityEngine.Vector2 p2, UnityEngine.Vector2 p3, WINDOW_DEF p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// The result is cast to ViewStates.Type.
        /// </summary>
        public static ViewStates.Type __FixFunction_523__(this Fixer self, object p0)
        {
            object[] _p_ = Fixer.Get(1);
            _p_[0] = p0;
            ViewStates.Type result = (ViewStates.Type)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
        /// <summary>
        /// A ViewStates.Type in slot 1.
        /// </summary>
        public static void __FixFunction_524__(this Fixer self, object p0, ViewStates.Type p1)
        {
            object[] _p_ = Fixer.Get(2);
            _p_[0] = p0;
            _p_[1] = p1;
            self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
        }
        /// <summary>
        /// An object, an int, an object and an int after p0, returning object.
        /// </summary>
        public static object __FixFunction_525__(this Fixer self, object p0, object p1, int p2, object p3, int p4)
        {
            object[] _p_ = Fixer.Get(5);
            _p_[0] = p0;
            _p_[1] = p1;
            _p_[2] = p2;
            _p_[3] = p3;
            _p_[4] = p4;
            object result = (object)self.Method.Invoke(null, _p_);
            Fixer.Put(_p_);
            return result;
        }
    }
}
