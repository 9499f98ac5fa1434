/*
 * Starts the application by showing a splash screen and checking the license state in a loop. It
 * runs Form1 only when the product is licensed or a downloaded trial still has days left. Status
 * text builds up on the splash during the check. Any exception ends startup, with its message
 * shown on the splash and in a message box owned by it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Licensing;
using WindowsApplication1.Properties;

namespace WindowsApplication1
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Trace.WriteLine("Before splash screen");

            // The splash starts before any license work so that each step can add status text to
            // it.
            Splash splash = new Splash();
            splash.Start();

            try
            {
                Trace.WriteLine("Loading application info...");
                splash.Status = "Loading application info...\n";

                // The product name and version, joined by a space, are used in the trial messages.
                string productName =  
                    String.Format("{0} {1}", Resources.ProductName, Resources.ProductVersion);
                                
                LicenseManager l = LicenseManager.Instance();
                Trace.WriteLine("Loaded instance of LM");

                bool fLicensed = false;
                bool fLoadLicense = true;
                // The loop repeats while fLoadLicense is true. A trial whose data was not
                // downloaded is cleared and loaded again, while a licensed product or a downloaded
                // trial ends the loop. Any other state leaves the flag unchanged, so Load is
                // called again.
                do
                {
                    Trace.WriteLine("About to load properties...");
                    l.Load(Resources.ProductName, Resources.ProductVersion);
                    Trace.WriteLine("Loaded properties");

                    if (l.State == LicenseState.Licensed)
                    {
                        // A failed validation throws, so the catch below reports it and Form1
                        // never runs.
                        if (!l.Validate())
                        {
                            throw new Exception("Invalid license.");
                        }

                        Trace.WriteLine("Product is licensed.");
                        fLicensed = true;
                        fLoadLicense = false;
                        splash.AllowClose = true;
                    }
                    else if (l.State == LicenseState.Trial)
                    {
                        Trace.WriteLine("Trial mode");

                        if (!l.Downloaded)
                        {
                            Trace.WriteLine("Data is not fresh.  Refreshing...");
                            l.Clear(Resources.ProductName, Resources.ProductVersion);
                            fLoadLicense = true;
                        }
                        else
                        {
                            fLoadLicense = false;
                            // Zero or fewer days counts as expired.
                            if (l.DaysLeft > 0)
                            {
                                Trace.WriteLine(
                                    String.Format("{0} days left in trial", l.DaysLeft));

                                splash.Status += String.Format(
                                    "Thank you for trying {0}.  There are {1} days left " +
                                    "in your evaluation.\n",
                                    productName, 
                                    l.DaysLeft);

                                fLicensed = true;
                            }
                            else
                            {
                                Trace.WriteLine("Expired trial");

                                splash.Status += String.Format(
                                    "Your trial of {0} has expired.  To purchase the product, " +
                                    "go to www.vendor.example.",
                                    productName);

                                fLicensed = false;
                                // On expiry the splash is reconfigured while hidden and shown
                                // again with its links. Wait is called before the purchase page
                                // opens, with the license data's UniqueId appended to the resource
                                // URL.
                                splash.Visible = false;
                                splash.AllowClose = true;
                                splash.Fade = false;
                                splash.Cursor = Cursors.Hand;
                                splash.ShowLinks();
                                splash.Visible = true;
                                splash.Wait();
                                
                                Process.Start(Resources.PurchaseURL + l.Data.UniqueId);
                            }
                        }
                    }
                } while (fLoadLicense);

                // An expired trial leaves fLicensed false, so the program exits without showing
                // Form1.
                if (fLicensed)
                {
                    splash.Status += "Completed initialization";
                    Trace.WriteLine("Closing splash screen");
                    splash.CloseSplash(5000);

                    Application.Run(new Form1());
                }

                Trace.WriteLine("Exiting...");
            }
            catch (Exception e)
            {
                // The error is appended to the status, so earlier steps stay visible above it.
                splash.Status += "Failed to load data:\n" + e.Message;
                splash.AllowClose = true;

                Trace.WriteLine("Returning from exception.");
                
                MessageBox.Show(splash, e.Message, "Failed to load");
            }
        }
    }
}
