// Stand-in for Prism 4's NotificationObject: raises PropertyChanged for a property named by an expression.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Microsoft.Practices.Prism.ViewModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var member = (MemberExpression)propertyExpression.Body;
            PropertyChanged(this, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
