/*
 * Gathers the three payment lists, open, incoming and outgoing, for one report from the same
 * filter arguments.
 */
using System;
using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatPayment
    {
        /// <summary>
        /// Every builder gets the same type. CreatePaymentIncome loads data only for
        /// ZahlungenEingaenge and otherwise returns its single placeholder row.
        /// </summary>
        public UstatPayment(DateTime? von, DateTime? bis, Customer customer, Distributor distributor, Carrier carrier, DruckJobStatistik type)
        {
            ZahlungenOffen = UstatPaymentOP.CreatePaymentOP(von, bis, customer, type);
            ZahlungenEingang = UstatPaymentIncome.CreatePaymentIncome(von, bis, customer, type);

            ZahlungenAusgang = UstatPaymentOutgoing.CreatePaymentOutgoing(von, bis, customer, distributor, carrier, type);
        
        }
        public List<UstatPaymentOP> ZahlungenOffen { get; set; }
        public List<UstatPaymentIncome> ZahlungenEingang { get; set; }
        public List<UstatPaymentOutgoing> ZahlungenAusgang { get; set; }
    }
}
