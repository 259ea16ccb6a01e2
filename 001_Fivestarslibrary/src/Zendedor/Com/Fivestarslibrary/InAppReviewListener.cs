/*
 * Binds a Java listener whose single method takes no arguments to .NET. The invoker checks the
 * handle's type, keeps a global reference to the object's class and calls onInAppReview on it
 * through a cached method ID. Its static handler sends Java calls into a managed implementation.
 * The implementor raises a plain EventHandler with empty EventArgs for each callback.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Zendedor.Com.Fivestarslibrary
{
    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/InAppReviewListener", "", "Zendedor.Com.Fivestarslibrary.IInAppReviewListenerInvoker")]
    public interface IInAppReviewListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
        [global::Android.Runtime.Register("onInAppReview", "()V", "GetOnInAppReviewHandler:Zendedor.Com.Fivestarslibrary.IInAppReviewListenerInvoker, FiveStarsRate-Xamarin")]
        void OnInAppReview();
    }

    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/InAppReviewListener", DoNotGenerateAcw=true)]
    internal class IInAppReviewListenerInvoker : global::Java.Lang.Object, IInAppReviewListener
    {
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("zendedor/com/fivestarslibrary/InAppReviewListener", typeof(IInAppReviewListenerInvoker));

        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        IntPtr class_ref;

        public static IInAppReviewListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IInAppReviewListener>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // A handle whose object is not an instance of InAppReviewListener is rejected with
            // InvalidCastException before the base constructor can take it.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new global::System.InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "zendedor.com.fivestarslibrary.InAppReviewListener"));
            return handle;
        }

        /// <summary>
        /// Releases the class reference held since construction and zeroes it, so repeated disposal
        /// does not free it twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The class comes back as a local reference; it is turned into a global one, kept in
        /// class_ref for ThresholdClass and method lookup, and the local reference is dropped.
        /// </summary>
        public IInAppReviewListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_onInAppReview;

        /// <summary>
        /// The delegate is created on the first request only; every later request returns the
        /// cached instance.
        /// </summary>
        static Delegate GetOnInAppReviewHandler()
        {
            if (cb_onInAppReview == null)
                cb_onInAppReview = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_OnInAppReview));
            return cb_onInAppReview;
        }

        /// <summary>
        /// Resolves the managed peer for the Java instance without taking over its reference, then
        /// invokes OnInAppReview on it.
        /// </summary>
        static void n_OnInAppReview(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<IInAppReviewListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnInAppReview();
        }

        IntPtr id_onInAppReview;

        /// <summary>
        /// With no arguments to marshal, the call needs no argument array and no unsafe block; the
        /// method ID is fetched once and kept in id_onInAppReview.
        /// </summary>
        public void OnInAppReview()
        {
            if (id_onInAppReview == IntPtr.Zero)
                id_onInAppReview = JNIEnv.GetMethodID(class_ref, "onInAppReview", "()V");
            JNIEnv.CallVoidMethod(Handle, id_onInAppReview);
        }
    }

    [global::Android.Runtime.Register("mono/zendedor/com/fivestarslibrary/InAppReviewListenerImplementor")]
    internal sealed class IInAppReviewListenerImplementor : global::Java.Lang.Object, IInAppReviewListener
    {
        object sender;

        /// <summary>
        /// Creating the Java object is split across the base constructor call: the handle comes
        /// from StartCreateInstance and is completed by FinishCreateInstance; sender is set after
        /// both.
        /// </summary>
        public IInAppReviewListenerImplementor(object sender)
            : base(JNIEnv.StartCreateInstance("mono/zendedor/com/fivestarslibrary/InAppReviewListenerImplementor", "()V", Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef)
        {
            JNIEnv.FinishCreateInstance(Handle, "()V", Array.Empty<JValue>());
            this.sender = sender;
        }

        public EventHandler Handler;

        public void OnInAppReview()
        {
            // A local copy guards against Handler turning null between the check and the call.
            var __h = Handler;
            if (__h != null)
                __h(sender, new EventArgs());
        }

        /// <summary>
        /// Reports whether no handler is currently attached.
        /// </summary>
        internal static bool __IsEmpty(IInAppReviewListenerImplementor value)
        {
            return value.Handler == null;
        }
    }
}
