/*
 * Certificate kinds are numbered from 1 (App 2, Router 3), so default 0 names none.
 */
namespace SYSAVIA.Shared.Basic.DomainItems {
    public enum CertType {

        PC = 1, App, Router
    }
}
