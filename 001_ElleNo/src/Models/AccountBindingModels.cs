/*
 * Binding and view models for account management: setting a password, describing external login
 * providers, and reporting a user's login details.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ElleNo.Models {
    public class SetPasswordBindingModel {
        /// <summary>
        /// A new password must be 6 to 100 characters long. In the message, {0} is the display name
        /// and {2} is the minimum length.
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "New password")]
        public string NewPassword { get; set; }

        /// <summary>
        /// Not marked Required; the Compare attribute checks it only for equality with NewPassword.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "Confirm new password")]
        [Compare("NewPassword", ErrorMessage = "The new password and confirmation password do not match.")]
        public string ConfirmPassword { get; set; }
    }

    public class ExternalLoginViewModel {
        public string Name { get; set; }

        public string Url { get; set; }

        public string State { get; set; }
    }

    public class ManageInfoViewModel {
        public string LocalLoginProvider { get; set; }

        public string Email { get; set; }

        public IEnumerable<UserLoginInfoViewModel> Logins { get; set; }

        public IEnumerable<ExternalLoginViewModel> ExternalLoginProviders { get; set; }
    }

    public class UserInfoViewModel {
        public string Email { get; set; }

        public bool HasRegistered { get; set; }

        public string LoginProvider { get; set; }
    }

    public class UserLoginInfoViewModel {
        public string LoginProvider { get; set; }

        public string ProviderKey { get; set; }
    }
}
