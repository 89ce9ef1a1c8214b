/*
 * Collects the fields of a registration form, checks them and posts them as a new membership.
 * RegisterCommand first checks the connection, then calls OnRegister. OnRegister runs
 * ValidateFields, builds a RegisterationModel and awaits the registration service. Every outcome
 * is reported through NavigationServices alerts. A successful registration also closes the current
 * modal page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Plugin.Connectivity;
using TeltaRel.Enums;
using TeltaRel.Helpers;
using TeltaRel.Model;
using TeltaRel.Resx;
using TeltaRel.Service_Point;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace TeltaRel.ViewModel
{
    public class RegistrationViewModel : BaseViewModel
    {
        private bool isRegisterationBusy;
        #region Properties
        public string StrEmail { get; set; }
        public string StrCity { get; set; }
        public string StrPassword { get; set; }
        public string StrConfirmPassword { get; set; }
        public string StrFirstName { get; set; }
        public string StrLastName { get; set; }
        public string StrSavingsCode { get; set; }
        public string StrLanguage { get; set; }
        public ICommand RegisterCommand { get; }
        public List<string> LanguageList { get; set; }

        #endregion
        public RegistrationViewModel()
        {
            // The picker shows the enum's member names, so the chosen StrLanguage can be turned
            // back into the enum value with Enum.Parse in OnRegister.
            LanguageList = new List<string>(Enum.GetNames(typeof(LanguageEnum)));

            // OnRegister runs only when a connection is present; when offline,
            // CheckInternetConnection has already shown the alert.
            RegisterCommand = new Command(() => 
            {
                if (this.CheckInternetConnection())
                {
                    this.OnRegister();
                }
            });
        }

        /// <summary>
        /// Returns true when connected; otherwise shows the connection alert and returns false.
        /// </summary>
        private bool CheckInternetConnection()
        {
            bool isConnected = false;
            if (CrossConnectivity.Current.IsConnected)
            {
                isConnected = true;
            }
            else
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle,
                                                          AppResources.InternetConnectionIssue);
            }
            return isConnected;
        }
        #region Methods
        public bool IsRegisterationBusy
        {
            get { return isRegisterationBusy; }
            set
            {
                SetProperty(ref isRegisterationBusy, value, "IsRegisterationBusy");
            }
        }
        public async void OnRegister()
        {
            var checkValidation = this.ValidateFields();
            // Item1 true means a field failed validation, and Item2 holds the message for the
            // first failing field.
            if (checkValidation.Item1)
            {
                NavigationServices.Instance.DisplayeAlert("Error",
                                                          checkValidation.Item2);
            }
            else
            {
                IsBusy = true;
                try
                {
                    // Enum.Parse throws if StrLanguage is not one of the enum's names; the catch
                    // below turns that into an alert. The member's numeric value is sent as text,
                    // so a member whose value is 3 is sent as "3".
                    int lngId = (int)Enum.Parse(typeof(LanguageEnum), StrLanguage);
                    RegisterationModel signup = new RegisterationModel
                    {
                        FirstName = StrFirstName,
                        LastName = StrLastName,
                        Email = StrEmail,
                        Password = StrPassword,
                        City = StrCity,
                        SavingsCode = StrSavingsCode,
                        LanguageId = lngId.ToString(),
                    };
                    var registerResult = await Service_Point.Services.Instance.PostRegisterationService("https://api.memberclub.example/v2/clubmembership/createdefault", signup);
                    var registerResponse = registerResult.Item1;
                    // When Item3 is true, Item1 holds the server's response; otherwise Item2 holds
                    // the error text shown to the user.
                    if (registerResult.Item3)
                    {
                        
                        // The comparison is exact and case-sensitive, so only the literal "error"
                        // counts as a server-side failure.
                        if (registerResponse.ResultType =="error")
                        {
                            NavigationServices.Instance.DisplayeAlert("Error", registerResponse.Message);
                        }
                        else
                        {  
                            NavigationServices.Instance.DisplayeAlert("Success", "Member Registered with ID: " + registerResponse.Account.UserId);
                            // Dismisses the top modal page after the success alert is requested.
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }
                    }
                    else
                    {
                        NavigationServices.Instance.DisplayeAlert("Error", registerResult.Item2);
                    }
                }
                catch (Exception exc)
                {
                    NavigationServices.Instance.DisplayeAlert("Error",
                                                              exc.Message);
                }
                // Placed after the try/catch so the busy flag clears on success, server error and
                // exception alike.
                IsBusy = false;
            }
               
        }

        /// <summary>
        /// Checks run in a fixed order and return the first failure, with true plus a message, or
        /// false with an empty string when all pass. Null and empty both fail the presence checks.
        /// Whitespace-only values pass them. The password match is an exact, case-sensitive
        /// comparison.
        /// </summary>
        public Tuple<bool, string> ValidateFields()
        {
            if (String.IsNullOrEmpty(StrFirstName))
                return Tuple.Create(true, "Enter First Name");
            if (String.IsNullOrEmpty(StrLastName))
                return Tuple.Create(true, "Enter Last Name");
            if (String.IsNullOrEmpty(StrEmail))
                return Tuple.Create(true, "Enter Email Address");
            if (String.IsNullOrEmpty(StrLanguage))
                return Tuple.Create(true, "Please Select Language");
            if (String.IsNullOrEmpty(StrPassword))
                return Tuple.Create(true, "Enter Password");
            if (String.IsNullOrEmpty(StrConfirmPassword))
                return Tuple.Create(true, "Confirm Password can't be blank");
            if (String.IsNullOrEmpty(StrCity))
                return Tuple.Create(true, "Enter City");
            if (String.IsNullOrEmpty(StrSavingsCode))
                return Tuple.Create(true, "Enter Savings Code");
            if (StrPassword != StrConfirmPassword)
                return Tuple.Create(true, "Password & Confirm password not same");

            if (!Regex.IsMatch(StrEmail, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase))
                return Tuple.Create(true, "Not a valid Email Address");

            return Tuple.Create(false, "");
        }
        #endregion
    }
}
