/*
 * Connects a Java listener that receives one int to .NET, in both directions. The invoker wraps a
 * Java object that implements the interface and forwards managed OnNegativeReview calls through
 * JNI. Its static handler lets Java calls reach a managed implementation through that object's
 * managed peer. The implementor is a Java-visible object that turns each callback into a .NET
 * event carrying the int in NegativeReviewEventArgs.
 */
using System;
using Android.Runtime;

namespace Zendedor.Com.Fivestarslibrary
{
    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/NegativeReviewListener", "", "Zendedor.Com.Fivestarslibrary.INegativeReviewListenerInvoker")]
    public interface INegativeReviewListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
        /// <summary>
        /// The third string names GetOnNegativeReview_IHandler on the invoker type, which supplies
        /// the delegate used when Java calls onNegativeReview on a managed implementation.
        /// </summary>
        [global::Android.Runtime.Register("onNegativeReview", "(I)V", "GetOnNegativeReview_IHandler:Zendedor.Com.Fivestarslibrary.INegativeReviewListenerInvoker, FiveStarsRate-Xamarin")]
        void OnNegativeReview(int p0);
    }

    [global::Android.Runtime.Register("zendedor/com/fivestarslibrary/NegativeReviewListener", DoNotGenerateAcw=true)]
    internal class INegativeReviewListenerInvoker : global::Java.Lang.Object, INegativeReviewListener
    {
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("zendedor/com/fivestarslibrary/NegativeReviewListener", typeof(INegativeReviewListenerInvoker));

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

        public static INegativeReviewListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<INegativeReviewListener>(handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor, so a handle whose object does not implement the Java
        /// interface throws InvalidCastException and no wrapper is built.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "zendedor.com.fivestarslibrary.NegativeReviewListener"));
            return handle;
        }

        /// <summary>
        /// Zeroing class_ref after release means a repeated Dispose skips DeleteGlobalRef instead
        /// of freeing the same reference twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// GetObjectClass returns a reference local to the current JNI frame, so it is promoted to
        /// a global one for later method lookups and the local one is freed at once.
        /// </summary>
        public INegativeReviewListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_onNegativeReview_I;

        /// <summary>
        /// Built once and cached in cb_onNegativeReview_I, so each request returns the same wrapped
        /// delegate.
        /// </summary>
        static Delegate GetOnNegativeReview_IHandler()
        {
            if (cb_onNegativeReview_I == null)
                cb_onNegativeReview_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_OnNegativeReview_I));
            return cb_onNegativeReview_I;
        }

        /// <summary>
        /// Entry point for Java calls: finds the managed object behind native__this without taking
        /// ownership of the caller's reference, then passes the int to its OnNegativeReview.
        /// </summary>
        static void n_OnNegativeReview_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<INegativeReviewListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnNegativeReview(p0);
        }

        IntPtr id_onNegativeReview_I;

        /// <summary>
        /// The method ID is looked up against class_ref on first use and then reused; the int
        /// travels in a one-element stack-allocated argument array that lives only for this call.
        /// </summary>
        public unsafe void OnNegativeReview(int p0)
        {
            if (id_onNegativeReview_I == IntPtr.Zero)
                id_onNegativeReview_I = JNIEnv.GetMethodID(class_ref, "onNegativeReview", "(I)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(Handle, id_onNegativeReview_I, __args);
        }
    }

    [global::Android.Runtime.Register("mono/zendedor/com/fivestarslibrary/NegativeReviewListenerImplementor")]
    internal sealed class INegativeReviewListenerImplementor : global::Java.Lang.Object, INegativeReviewListener
    {
        object sender;

        /// <summary>
        /// The Java peer is made in two steps around the base constructor: StartCreateInstance
        /// yields a local reference whose ownership passes to the base, and FinishCreateInstance
        /// completes it with the same no-argument signature.
        /// </summary>
        public INegativeReviewListenerImplementor(object sender)
            : base(JNIEnv.StartCreateInstance("mono/zendedor/com/fivestarslibrary/NegativeReviewListenerImplementor", "()V", Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef)
        {
            JNIEnv.FinishCreateInstance(Handle, "()V", Array.Empty<JValue>());
            this.sender = sender;
        }

        public EventHandler<NegativeReviewEventArgs>? Handler;

        public void OnNegativeReview(int p0)
        {
            // Copying to a local first keeps an unsubscribe between the check and the call from
            // invoking null.
            var __h = Handler;
            if (__h != null)
                __h(sender, new NegativeReviewEventArgs(p0));
        }

        internal static bool __IsEmpty(INegativeReviewListenerImplementor value)
        {
            return value.Handler == null;
        }
    }

    public class NegativeReviewEventArgs : EventArgs
    {
        int p0;
		
        public NegativeReviewEventArgs (int p0)
        {
            this.p0 = p0;
        }
        public int P0 { get { return p0; } }
    }
}
