/*
 * Lets managed code create, configure and show a Java rating dialog through JNI. The constructor
 * creates the Java object, and each setter packs its argument into a stack array of
 * JniArgumentValue, calls the Java method named by its `__id` string, and wraps the Java result
 * back into a FiveStarsDialog so calls can be chained. Each Java method also has a static handler
 * getter and an `n_` callback; when Java calls a method that a managed subclass overrides, the
 * runtime asks the getter named in the Register attribute for a cached delegate, whose `n_` method
 * finds the managed peer and calls the virtual method. All instances share the static `_members`
 * table for class and method lookup.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Zendedor.Com.Fivestarslibrary
{
	/// <summary>
	/// Binds this managed type to the Java class at that path; DoNotGenerateAcw means no Java
	/// callable wrapper is produced for this type, because the Java class comes from the library
	/// itself.
	/// </summary>
	[global::Android.Runtime.Register ("zendedor/com/fivestarslibrary/FiveStarsDialog", DoNotGenerateAcw=true)]
	public class FiveStarsDialog : global::Java.Lang.Object, global::Android.Content.IDialogInterfaceOnClickListener
	{
		/// <summary>
		/// Per-class lookup table shared by every instance: it resolves the Java class once and
		/// caches each method ID under its `__id` string, so only the first call to a given setter
		/// pays for the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("zendedor/com/fivestarslibrary/FiveStarsDialog", typeof (FiveStarsDialog));

		/// <summary>
		/// One lazily created delegate per overridable Java method, each filled by its
		/// Get...Handler method on first request and reused afterwards; they stay null until the
		/// runtime asks for that method's handler.
		/// </summary>
		static Delegate? cb_onClick_Landroid_content_DialogInterface_I;
		static Delegate? cb_setAfterNDaysMode_Z;
		static Delegate? cb_setForceMode_Z;
		static Delegate? cb_setInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_;
		static Delegate? cb_setInAppReviewMode_Z;
		static Delegate? cb_setNegativeButtonText_Ljava_lang_String_;
		static Delegate? cb_setNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_;
		static Delegate? cb_setNeutralButton_Ljava_lang_String_;
		static Delegate? cb_setPositiveButtonText_Ljava_lang_String_;
		static Delegate? cb_setRateText_Ljava_lang_String_;
		static Delegate? cb_setReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_;
		static Delegate? cb_setStarColor_I;
		static Delegate? cb_setSupportEmail_Ljava_lang_String_;
		static Delegate? cb_setTitle_Ljava_lang_String_;
		static Delegate? cb_setUpperBound_I;
		static Delegate? cb_showAfter_I;

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared table, for other code in the
		/// assembly that needs the class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Lets the Java.Lang.Object base type route its own member lookups through the same shared
		/// table as this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle this wrapper is bound to, taken from the shared table
		/// rather than looked up again.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type registered in the shared table, paired with ThresholdClass
		/// above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over, and later releases, the given reference or leaves it with the
		/// caller.
		/// </summary>
		protected FiveStarsDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Maps this constructor to the Java constructor that takes a Context and a String and
		/// returns void (V).
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe FiveStarsDialog (global::Android.Content.Context? context, string? supportEmail) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Ljava/lang/String;)V";

			// A nonzero handle means the Java object already exists for this wrapper, so building
			// a second Java instance here must be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Copies the managed string into a new Java string local reference owned by this
			// constructor; a null supportEmail gives a zero handle, which Java receives as null.
			IntPtr native_supportEmail = JNIEnv.NewString (supportEmail);
			try {
				// Slots follow the Java signature order: slot 0 holds the Context, slot 1 the
				// String.
				var __args = stackalloc JniArgumentValue [2];
				// A null context is sent as a zero handle; otherwise its existing Java handle is
				// passed without copying the object.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_supportEmail);
				// StartCreateInstance creates the Java object for the runtime type of this, which
				// may be a managed subclass. SetHandle then takes ownership of the returned local
				// reference, and FinishCreateInstance completes construction, so the wrapper is
				// bound before construction finishes.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Runs even when construction throws: the temporary Java string is deleted, and
				// KeepAlive keeps the context wrapper, and so its handle, from being collected
				// before the Java call has used it.
				JNIEnv.DeleteLocalRef (native_supportEmail);
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Named in the Register attribute on OnClick; the runtime calls it to obtain the delegate
		/// that Java invokes when onClick reaches a managed override. The delegate is built on the
		/// first call and returned from the static field afterwards.
		/// </summary>
		static Delegate GetOnClick_Landroid_content_DialogInterface_IHandler ()
		{
			if (cb_onClick_Landroid_content_DialogInterface_I == null)
				cb_onClick_Landroid_content_DialogInterface_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLI_V (n_OnClick_Landroid_content_DialogInterface_I));
			return cb_onClick_Landroid_content_DialogInterface_I;
		}

		/// <summary>
		/// Java-to-managed entry for onClick. Both handles belong to the Java caller
		/// (DoNotTransfer), so the wrappers are found or created without taking ownership, and the
		/// call goes through the virtual OnClick so that a subclass override runs.
		/// </summary>
		static void n_OnClick_Landroid_content_DialogInterface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dialogInterface, int i)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var dialogInterface = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_dialogInterface, JniHandleOwnership.DoNotTransfer);
			__this!.OnClick (dialogInterface, i);
		}

		/// <summary>
		/// Implements the Android dialog click listener by passing the click to the Java onClick;
		/// the int argument is forwarded unchanged, with no range check here.
		/// </summary>
		[global::Android.Runtime.Register ("onClick", "(Landroid/content/DialogInterface;I)V", "GetOnClick_Landroid_content_DialogInterface_IHandler")]
		public virtual unsafe void OnClick (global::Android.Content.IDialogInterface? dialogInterface, int i)
		{
			const string __id = "onClick.(Landroid/content/DialogInterface;I)V";

			var __args = stackalloc JniArgumentValue [2];
			// A null dialogInterface is sent as a zero handle; a non-null one must derive from
			// Java.Lang.Object, because the cast otherwise throws InvalidCastException.
			__args [0] = new JniArgumentValue ((dialogInterface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dialogInterface).Handle);
			__args [1] = new JniArgumentValue (i);
			// The Java method returns void, so there is no result reference to wrap or release.
			// KeepAlive holds the dialog wrapper until after the call.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (dialogInterface);
		}

		/// <summary>
		/// Same lazy cache as the other handler getters: the delegate around n_SetUpperBound_I is
		/// created once and then reused.
		/// </summary>
		static Delegate GetSetUpperBound_IHandler ()
		{
			if (cb_setUpperBound_I == null)
				cb_setUpperBound_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPI_L (n_SetUpperBound_I));
			return cb_setUpperBound_I;
		}

		/// <summary>
		/// Returns to Java a new local reference to whatever the managed SetUpperBound returned,
		/// which may be an override's result rather than this; a null result becomes a zero handle,
		/// so Java sees null.
		/// </summary>
		static IntPtr n_SetUpperBound_I (IntPtr jnienv, IntPtr native__this, int bound)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetUpperBound (bound));
		}

		/// <summary>
		/// Android: Sets the lengths of review&apos;s text
		/// </summary>
		/// <param name="bound">upper bound.</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setUpperBound", "(I)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetUpperBound_IHandler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetUpperBound (int bound)
		{
			// Method name plus JNI signature: (I) takes one int, and the return type is this Java
			// class, which is what lets the setter be chained.
			const string __id = "setUpperBound.(I)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bound);
			// The Java method hands back a local reference. GetObject with TransferLocalRef takes
			// ownership of it and releases it, returning the already registered wrapper when one
			// exists for that Java object.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);				

		}

		/// <summary>
		/// Lazily builds and caches the callback delegate for setSupportEmail, as the other getters
		/// do.
		/// </summary>
		static Delegate GetSetSupportEmail_Ljava_lang_String_Handler ()
		{
			if (cb_setSupportEmail_Ljava_lang_String_ == null)
				cb_setSupportEmail_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetSupportEmail_Ljava_lang_String_));
			return cb_setSupportEmail_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string without taking ownership of its reference; a null Java
		/// string arrives here as a null managed string.
		/// </summary>
		static IntPtr n_SetSupportEmail_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_supportEmail)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var supportEmail = JNIEnv.GetString (native_supportEmail, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetSupportEmail (supportEmail));
		}

		/// <summary>
		/// Android: Sets email display on review widget
		/// </summary>
		/// <param name="supportEmail">of support</param>
		/// <returns>the reference of this object, used to chained setter</returns>
		[global::Android.Runtime.Register ("setSupportEmail", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetSupportEmail_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetSupportEmail (string? supportEmail)
		{
			// Unlike the constructor, this method changes the support email on an existing Java
			// object; the same local-reference rules apply.
			const string __id = "setSupportEmail.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			// This call owns the Java copy of the string. The finally block deletes it, also when
			// the call throws, so repeated setter calls do not pile up local references.
			IntPtr native_supportEmail = JNIEnv.NewString (supportEmail);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_supportEmail);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is wrapped inside the try, so the return value is complete before
				// finally deletes the string reference; deleting it cannot affect the returned
				// object.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_supportEmail);
			}
		}

		/// <summary>
		/// Handler getter for setAfterNDaysMode; the delegate shape takes two pointers and a bool
		/// and returns a reference.
		/// </summary>
		static Delegate GetSetAfterNDaysMode_ZHandler ()
		{
			if (cb_setAfterNDaysMode_Z == null)
				cb_setAfterNDaysMode_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_L (n_SetAfterNDaysMode_Z));
			return cb_setAfterNDaysMode_Z;
		}

		/// <summary>
		/// The Java boolean (Z) arrives already converted to a managed bool, so no conversion step
		/// is needed before the virtual call.
		/// </summary>
		static IntPtr n_SetAfterNDaysMode_Z (IntPtr jnienv, IntPtr native__this, bool afterNDaysMode)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetAfterNDaysMode (afterNDaysMode));
		}

		/// <summary>
		/// Android: Sets should display widget after last N usages of feature your application
		/// <para>
		///   activations</para>
		/// </summary>
		/// <param name="afterNDaysMode">true if enabled</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setAfterNDaysMode", "(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetAfterNDaysMode_ZHandler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetAfterNDaysMode (bool afterNDaysMode)
		{
			// Z is the JNI code for a boolean parameter; a value type needs no local reference, so
			// there is no try/finally here.
			const string __id = "setAfterNDaysMode.(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (afterNDaysMode);
			// The returned Java reference is wrapped and released the same way as in
			// SetUpperBound.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);

		}

		/// <summary>
		/// Handler getter for setForceMode, cached in cb_setForceMode_Z.
		/// </summary>
		static Delegate GetSetForceMode_ZHandler ()
		{
			if (cb_setForceMode_Z == null)
				cb_setForceMode_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_L (n_SetForceMode_Z));
			return cb_setForceMode_Z;
		}

		/// <summary>
		/// Forwards Java's boolean straight to the virtual SetForceMode and returns a local
		/// reference to its result.
		/// </summary>
		static IntPtr n_SetForceMode_Z (IntPtr jnienv, IntPtr native__this, bool isForceMode)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetForceMode (isForceMode));
		}

		/// <summary>
		/// Android: Sets should widget be forced to display regardless if users has rated on
		/// <para>
		///   this version of app before.</para>
		/// </summary>
		/// <param name="isForceMode">true if on.</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setForceMode", "(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetForceMode_ZHandler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetForceMode (bool isForceMode)
		{
			// Signature (Z) with the dialog class as return type; the bool goes through unchanged.
			const string __id = "setForceMode.(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isForceMode);
			// A virtual Java call, so the result may be a different object if the Java class is
			// subclassed; the code wraps whatever comes back rather than assuming this.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);

		}

		/// <summary>
		/// Handler getter for setStarColor; shares the int-to-reference delegate shape with
		/// setUpperBound.
		/// </summary>
		static Delegate GetSetStarColor_IHandler ()
		{
			if (cb_setStarColor_I == null)
				cb_setStarColor_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPI_L (n_SetStarColor_I));
			return cb_setStarColor_I;
		}

		/// <summary>
		/// The int colour value comes from Java as is and goes to the virtual SetStarColor
		/// unchanged.
		/// </summary>
		static IntPtr n_SetStarColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetStarColor (color));
		}

		/// <summary>
		/// Android: Set custom review&apos;s star color.
		/// </summary>
		/// <param name="color">color.</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setStarColor", "(I)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetStarColor_IHandler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetStarColor (int color)
		{
			// The int is passed to Java unchanged; how it is read as a colour is left to the Java
			// method.
			const string __id = "setStarColor.(I)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (color);
			// Same result wrapping as the other setters: the local reference is taken over and
			// released by GetObject.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);

		}

		/// <summary>
		/// Handler getter for setRateText, built once and cached.
		/// </summary>
		static Delegate GetSetRateText_Ljava_lang_String_Handler ()
		{
			if (cb_setRateText_Ljava_lang_String_ == null)
				cb_setRateText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetRateText_Ljava_lang_String_));
			return cb_setRateText_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the incoming Java string as a managed string without owning the handle, then
		/// forwards the call.
		/// </summary>
		static IntPtr n_SetRateText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rateText)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rateText = JNIEnv.GetString (native_rateText, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetRateText (rateText));
		}

		/// <summary>
		/// Android: Sets rate text.
		/// </summary>
		/// <param name="rateText">string resource</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setRateText", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetRateText_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetRateText (string? rateText)
		{
			// String parameter, so the same create, call and delete sequence as SetSupportEmail
			// follows.
			const string __id = "setRateText.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			// A null rateText becomes a zero handle, which Java receives as null; the managed side
			// does not check for empty text.
			IntPtr native_rateText = JNIEnv.NewString (rateText);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_rateText);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wrapped before the finally block deletes the temporary string.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_rateText);
			}
		}

		/// <summary>
		/// Handler getter for setNegativeButtonText.
		/// </summary>
		static Delegate GetSetNegativeButtonText_Ljava_lang_String_Handler ()
		{
			if (cb_setNegativeButtonText_Ljava_lang_String_ == null)
				cb_setNegativeButtonText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetNegativeButtonText_Ljava_lang_String_));
			return cb_setNegativeButtonText_Ljava_lang_String_;
		}

		/// <summary>
		/// Incoming Java string converted without ownership; a null becomes a null managed string.
		/// </summary>
		static IntPtr n_SetNegativeButtonText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_negativeButtonText)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var negativeButtonText = JNIEnv.GetString (native_negativeButtonText, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetNegativeButtonText (negativeButtonText));
		}

		/// <summary>
		/// Android: Sets negative button text.
		/// </summary>
		/// <param name="negativeButtonText">string resource</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setNegativeButtonText", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetNegativeButtonText_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetNegativeButtonText (string? negativeButtonText)
		{
			// Name and signature must match the Java method exactly, or the method lookup in
			// `_members` fails at call time.
			const string __id = "setNegativeButtonText.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			// The temporary Java string lives only for this call and is freed in the finally block
			// below.
			IntPtr native_negativeButtonText = JNIEnv.NewString (negativeButtonText);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_negativeButtonText);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returns the wrapped result; on an exception the finally block still frees the
				// string.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_negativeButtonText);
			}
		}

		/// <summary>
		/// Handler getter for setNeutralButton; the Java name has no Text suffix, and the managed
		/// name follows it.
		/// </summary>
		static Delegate GetSetNeutralButton_Ljava_lang_String_Handler ()
		{
			if (cb_setNeutralButton_Ljava_lang_String_ == null)
				cb_setNeutralButton_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetNeutralButton_Ljava_lang_String_));
			return cb_setNeutralButton_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the neutral button text without taking ownership and calls the virtual
		/// SetNeutralButton.
		/// </summary>
		static IntPtr n_SetNeutralButton_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_neutralButtonText)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var neutralButtonText = JNIEnv.GetString (native_neutralButtonText, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetNeutralButton (neutralButtonText));
		}

		/// <summary>
		/// Android: Sets neutral button text.
		/// </summary>
		/// <param name="neutralButtonText">string resource</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setNeutralButton", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetNeutralButton_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetNeutralButton (string? neutralButtonText)
		{
			// The method ID is cached under this exact key the first time the method runs.
			const string __id = "setNeutralButton.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			// Null text becomes a zero handle; no other check is made before the call.
			IntPtr native_neutralButtonText = JNIEnv.NewString (neutralButtonText);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_neutralButtonText);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is wrapped before the temporary string is deleted.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_neutralButtonText);
			}
		}

		/// <summary>
		/// Handler getter for setPositiveButtonText.
		/// </summary>
		static Delegate GetSetPositiveButtonText_Ljava_lang_String_Handler ()
		{
			if (cb_setPositiveButtonText_Ljava_lang_String_ == null)
				cb_setPositiveButtonText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetPositiveButtonText_Ljava_lang_String_));
			return cb_setPositiveButtonText_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards a Java call to the managed override with the text converted to a managed
		/// string.
		/// </summary>
		static IntPtr n_SetPositiveButtonText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_positiveButtonText)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var positiveButtonText = JNIEnv.GetString (native_positiveButtonText, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetPositiveButtonText (positiveButtonText));
		}

		/// <summary>
		/// Android: Sets positive button text.
		/// </summary>
		/// <param name="positiveButtonText">string resource</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setPositiveButtonText", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetPositiveButtonText_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetPositiveButtonText (string? positiveButtonText)
		{
			// Same string handling as the other text setters: create a local reference, call, then
			// delete it.
			const string __id = "setPositiveButtonText.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			IntPtr native_positiveButtonText = JNIEnv.NewString (positiveButtonText);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_positiveButtonText);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The chained wrapper is returned from inside the try, after the Java call has
				// completed.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_positiveButtonText);
			}
		}

		/// <summary>
		/// Handler getter for setInAppReviewMode.
		/// </summary>
		static Delegate GetSetInAppReviewMode_ZHandler ()
		{
			if (cb_setInAppReviewMode_Z == null)
				cb_setInAppReviewMode_Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_L (n_SetInAppReviewMode_Z));
			return cb_setInAppReviewMode_Z;
		}

		/// <summary>
		/// Passes Java's boolean to the virtual SetInAppReviewMode and returns a reference to its
		/// result.
		/// </summary>
		static IntPtr n_SetInAppReviewMode_Z (IntPtr jnienv, IntPtr native__this, bool inAppReviewMode)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetInAppReviewMode (inAppReviewMode));
		}

		/// <summary>
		/// Android: Sets in app review mode
		/// </summary>
		/// <param name="inAppReviewMode">true if enabled</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setInAppReviewMode", "(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetInAppReviewMode_ZHandler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetInAppReviewMode (bool inAppReviewMode)
		{
			// Boolean parameter, so no local reference is created and nothing needs deleting
			// afterwards.
			const string __id = "setInAppReviewMode.(Z)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (inAppReviewMode);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Wraps and releases the returned reference, keeping the call chainable.
			return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);

		}

		/// <summary>
		/// Handler getter for setTitle.
		/// </summary>
		static Delegate GetSetTitle_Ljava_lang_String_Handler ()
		{
			if (cb_setTitle_Ljava_lang_String_ == null)
				cb_setTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetTitle_Ljava_lang_String_));
			return cb_setTitle_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java title string without ownership and calls the virtual SetTitle.
		/// </summary>
		static IntPtr n_SetTitle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_title)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var title = JNIEnv.GetString (native_title, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetTitle (title));
		}

		/// <summary>
		/// Android: Sets the title
		/// </summary>
		/// <param name="title">string resource</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setTitle", "(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetTitle_Ljava_lang_String_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetTitle (string? title)
		{
			// Takes a string parameter, so the local-reference handling matches the other text
			// setters.
			const string __id = "setTitle.(Ljava/lang/String;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			IntPtr native_title = JNIEnv.NewString (title);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_title);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is wrapped before finally frees the Java copy of the title.
				return global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);			} finally {
				JNIEnv.DeleteLocalRef (native_title);
			}
		}

		/// <summary>
		/// Handler getter for setNegativeReviewListener, cached like the others.
		/// </summary>
		static Delegate GetSetNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_Handler ()
		{
			if (cb_setNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_ == null)
				cb_setNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_));
			return cb_setNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_;
		}

		/// <summary>
		/// The listener handle is wrapped as the interface type; GetObject returns a managed object
		/// implementing INegativeReviewListener for it, without taking ownership of the reference.
		/// </summary>
		static IntPtr n_SetNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.INegativeReviewListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetNegativeReviewListener (listener));
		}

		/// <summary>
		/// Android: Sets negative review listener handle dissatisfied users.
		/// </summary>
		/// <param name="listener">callback with rating from users</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setNegativeReviewListener", "(Lzendedor/com/fivestarslibrary/NegativeReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetNegativeReviewListener_Lzendedor_com_fivestarslibrary_NegativeReviewListener_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetNegativeReviewListener (global::Zendedor.Com.Fivestarslibrary.INegativeReviewListener? listener)
		{

			// L...; in the signature marks an object parameter of the listener interface type.
			const string __id = "setNegativeReviewListener.(Lzendedor/com/fivestarslibrary/NegativeReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			// A non-null listener must derive from Java.Lang.Object, because its Handle is what is
			// sent and the cast otherwise throws InvalidCastException; null is sent as a zero
			// handle.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __return = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// KeepAlive is placed after the call so the listener wrapper, and the handle just
			// passed, cannot be collected while Java is still receiving it.
			GC.KeepAlive (listener);
			return __return;

		}

		/// <summary>
		/// Handler getter for setReviewListener.
		/// </summary>
		static Delegate GetSetReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_Handler ()
		{
			if (cb_setReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_ == null)
				cb_setReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_));
			return cb_setReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_;
		}

		/// <summary>
		/// Wraps the Java listener as IReviewListener without taking ownership, then forwards to
		/// the virtual method.
		/// </summary>
		static IntPtr n_SetReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.IReviewListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetReviewListener (listener));
		}

		/// <summary>
		/// Android: Sets review listener handle satisfied users.
		/// </summary>
		/// <param name="listener">callback with rating from users</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setReviewListener", "(Lzendedor/com/fivestarslibrary/ReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetReviewListener_Lzendedor_com_fivestarslibrary_ReviewListener_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetReviewListener (global::Zendedor.Com.Fivestarslibrary.IReviewListener? listener)
		{
			// The signature must name the Java ReviewListener interface for the method lookup to
			// succeed.
			const string __id = "setReviewListener.(Lzendedor/com/fivestarslibrary/ReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";
			var __args = stackalloc JniArgumentValue [1];
			// Same rules as for the negative listener: null becomes a zero handle, and a non-null
			// listener must be a Java.Lang.Object.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __return = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// The listener is kept alive until the Java call has returned and the result has been
			// wrapped.
			GC.KeepAlive (listener);
			return __return;
		}

		/// <summary>
		/// Handler getter for setInAppReviewListener.
		/// </summary>
		static Delegate GetSetInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_Handler ()
		{
			if (cb_setInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_ == null)
				cb_setInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SetInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_));
			return cb_setInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_;
		}

		/// <summary>
		/// Wraps the Java listener as IInAppReviewListener and passes it to the virtual method.
		/// </summary>
		static IntPtr n_SetInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_inAppReviewListener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var inAppReviewListener = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.IInAppReviewListener> (native_inAppReviewListener, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this!.SetInAppReviewListener (inAppReviewListener));
		}

		/// <summary>
		/// Android: Sets in app review listener handle satisfied users.
		/// </summary>
		/// <param name="inAppReviewListener">callback for the in app review</param>
		/// <returns>the reference of this object, used to chained setter.</returns>
		[global::Android.Runtime.Register ("setInAppReviewListener", "(Lzendedor/com/fivestarslibrary/InAppReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;", "GetSetInAppReviewListener_Lzendedor_com_fivestarslibrary_InAppReviewListener_Handler")]
		public virtual unsafe global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog? SetInAppReviewListener (global::Zendedor.Com.Fivestarslibrary.IInAppReviewListener? inAppReviewListener)
		{
			// Object parameter of the in-app review listener interface type; the return type keeps
			// the call chainable.
			const string __id = "setInAppReviewListener.(Lzendedor/com/fivestarslibrary/InAppReviewListener;)Lzendedor/com/fivestarslibrary/FiveStarsDialog;";

			var __args = stackalloc JniArgumentValue [1];
			// A null listener is sent as a zero handle; otherwise its Java handle is passed
			// directly.
			__args [0] = new JniArgumentValue ((inAppReviewListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inAppReviewListener).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __return = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the listener wrapper reachable until after the Java call and the wrapping of
			// the result.
			GC.KeepAlive (inAppReviewListener);
			return __return;

		}

		/// <summary>
		/// Handler getter for showAfter; unlike the setters, its delegate returns nothing.
		/// </summary>
		static Delegate GetShowAfter_IHandler ()
		{
			if (cb_showAfter_I == null)
				cb_showAfter_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPI_V (n_ShowAfter_I));
			return cb_showAfter_I;
		}

		/// <summary>
		/// Java-to-managed entry for showAfter: finds the managed peer and calls the virtual
		/// method. There is no return value to convert.
		/// </summary>
		static void n_ShowAfter_I (IntPtr jnienv, IntPtr native__this, int numberOfAccess)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Zendedor.Com.Fivestarslibrary.FiveStarsDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this!.ShowAfter (numberOfAccess);
		}

		/// <summary>
		/// Android: Sets that widget could be popped up
		/// </summary>
		/// <param name="numberOfAccess">times user must access</param>
		[global::Android.Runtime.Register ("showAfter", "(I)V", "GetShowAfter_IHandler")]
		public virtual unsafe void ShowAfter (int numberOfAccess)
		{
			// Signature (I)V: one int parameter and a void return, so this call ends a chain of
			// setters instead of continuing it.
			const string __id = "showAfter.(I)V";

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (numberOfAccess);
			// numberOfAccess reaches Java unchanged; the managed side makes no check for zero or
			// negative counts.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);

		}
	}
}
